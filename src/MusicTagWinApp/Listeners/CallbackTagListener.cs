/*
 * Specializes the matcher for nodes whose value is an array of strings, and gives index access to
 * the current match's values.
 */
using MusicTagWinApp.Writers;

namespace MusicTagWinApp.Listeners;

internal class CallbackTagListener : BridgeStub<string[]>
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public CallbackTagListener(PrototypeStub info, char[] cont)
		: base(info, cont)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public string PushPredicate(int index)
	{
		string[] array = AssetPredicate();
		if (array == null)
		{
			return null;
		}
		if (index < array.Length)
		{
			return array[index];
		}
		return null;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public string[] InstantiatePredicate()
	{
		return AssetPredicate();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static bool ReadVal()
	{
		return true;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static bool CalcVal()
	{
		return false;
	}
}
