/*
 * Matcher over string-array values, giving callers the replacement strings of the last match.
 */
using System;
using MusicTag.Tasks;

namespace MusicTagWinApp.States {
    class BridgeInitializer : ObjectPoolTask<String[]> {
        public BridgeInitializer (ProxyInitializer init, char[] cust) : base(init, cust)
        {
        }

        /// <summary>
        /// Returns the element at the given index, or null when there is no match value or the
        /// index is past its end.
        /// </summary>
        public String ConnectStub (int no_v)
        {
            String[] param = InstantiateStub();
            if (!(param != null && no_v < param.Length)) {
                return null;
            }

            return param[no_v];
        }

        public String[] RunStub ()
        {

            return InstantiateStub();
        }
    }
}
