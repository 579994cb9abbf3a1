/*
 * Runs a dictionary scan whose entries carry string arrays and reads the array of the most recent
 * match from the base scanner.
 */
using MusicTag.Licensing;
using MusicTagWinApp.Mocks;
using System.Runtime.CompilerServices;

namespace MusicTag.Visitors
{
    class TokenizerMerchant : ValueMock<string[]>
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenizerMerchant(CustomerMerchant reference, char[] col) : base(reference, col)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string InstantiateRegistry(int idx_spec)
        {
            string[] returns = ComputeRegistry();
            if (returns == null)
                return null;

            // Returns null when there is no current value or idx_spec is past the end, for example
            // index 1 of a one-element array.
            return idx_spec >= returns.Length ? null : returns[idx_spec];
        }

        #region データ取得

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] CustomizeRegistry()
        {
            return ComputeRegistry();
        }

        #endregion データ取得
    }
}
