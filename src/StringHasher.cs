/// <summary>
/// Returns 0 for null text; otherwise starts from a seed and folds characters into a uint by XOR
/// then multiply, stepping by a ValueProvider stride.
/// </summary>
internal sealed class StringHasher {
	internal static uint ComputeHash(string text) {
		uint hash = default;
		if (text == null) {
			return hash;
		}
		hash = (uint)ValueProvider.bvf(70);
		for (int index = ValueProvider.bvf(0); index < text.Length; index += ValueProvider.bvf(4)) {
			hash = (text[index] ^ hash) * (uint)ValueProvider.bvf(71);
		}
		return hash;
	}
}
