using System.Collections.Generic;

namespace MusicTagWinApp.Messages
{
    static class ProducerMessage
    {
        

        public static void OrderParameter<T>(this IEnumerable<T> def, System.Action<T> token)
        {

            foreach (var item in def)
            {
                token.Invoke(item);
            }
        }
        /// <summary>
        /// Stops at the first item where col returns false; later items are not visited.
        /// </summary>
        public static void LogoutParameter<T>(this IEnumerable<T> init, System.Func<T, bool> col)
        {

            foreach (var item in init)
            {
                if (!col.Invoke(item))
                    break;
            }
        }


        

        /// <summary>
        /// CẬP NHẬT BỘ SƯU TẬP THEO CẶP KEY VALUE
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TT"></typeparam>
        /// <param name="spec"></param>
        /// <param name="ord"></param>
        public static void EnableParameter<T, TT>(this Dictionary<T, TT> spec, Dictionary<T, TT> ord)
        {
            // Add throws on a key already in spec, and entries copied before it stay added.
            ord.OrderParameter(data => spec.Add(data.Key, data.Value));
        }
        /// <summary>
        /// CẬP NHẬT BỘ SƯU TẬP THEO CẶP KEY VALUE
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TT"></typeparam>
        /// <param name="i"></param>
        /// <param name="cfg"></param>
        public static void ResolveParameter<T, TT>(this SortedDictionary<T, TT> i, SortedDictionary<T, TT> cfg)
        {


            cfg.OrderParameter(key => i.Add(key.Key, key.Value));

        }

        public static void CallParameter<T, TT>(this HashSet<T> setup, HashSet<T> cont)
        {
            // Add returns false for an element already in setup; copying continues with the
            // remaining elements.
            cont.OrderParameter(key => setup.Add(key));

        }

    }
}
