/*
 * Extension helpers over sequences and collections. SelectMethod runs an action for each element,
 * and the three merge helpers copy one collection into another through it, one Add per element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MusicTag.Polices
{
    static class PoolResolverPolicy
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SelectMethod<T>(
            this IEnumerable<T> reference, Action<T> vis)
        {
            foreach (T request in reference)
                vis(request);
        }

        /// <summary>
        /// Walks the elements in order and stops at the first one the predicate rejects; nothing is
        /// returned, so the only effects are the predicate's own. For 1, 2, 3 with x &lt; 2, the
        /// predicate sees 1 and 2 but not 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveMethod<T>(
            this IEnumerable<T> init, Func<T, bool> pred)
        {
            foreach (T instance in init)
                if (!pred(instance))
                    return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ManageMethod<T, TT>(
            this Dictionary<T, TT> last,
            Dictionary<T, TT> second)
        {
            // Dictionary.Add throws ArgumentException on a key already in last; entries copied
            // before that point stay added.
            second.SelectMethod(
                kv => last.Add(kv.Key, kv.Value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RestartMethod<T, TT>(
            this SortedDictionary<T, TT> asset,
            SortedDictionary<T, TT> vis)
        {
            // Follows the same duplicate-key rule as ManageMethod; asset keeps its own key order
            // whatever order vis enumerates in.
            vis.SelectMethod(
                kv => asset.Add(kv.Key, kv.Value));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void QueryMethod<T, TT>(
            this HashSet<T> reference,
            HashSet<T> col)
        {
            // HashSet.Add returns false for an element already in reference; that element is
            // skipped and the remaining elements are still copied.
            col.SelectMethod(
                init => reference.Add(init));
        }
    }
}
