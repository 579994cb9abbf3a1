using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace MusicTag.Consumers
{
    /// <summary>
    /// Extensions to <see cref="IEnumerable{T}"/>
    /// </summary>
    internal  static class PageSystemConsumer
    {

        /// <summary>
        ///  action => items are processed in a way described in 'action'
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InsertResolver<T>(this IEnumerable<T> source, System.Action<T> action)
        {
            // Enumeration is lazy, so the action runs as each item is produced.
            foreach (var item  in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Visits items one by one using the predicate.
        /// If the predicate returns false, stop processing
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveResolver<T>(this IEnumerable<T> source, System.Func<T, bool> predicate)
        {
            foreach (var item in source)
            {
                // Items after the first false result are never visited.
                if (!predicate(item))
                    break;
            }
        }


        /// <summary>
        ///  Adds all key/value pairs from <paramref name="source"/> to <paramref name="target"/>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ManageResolver<T, TT>(this Dictionary<T, TT> target, Dictionary<T, TT> source)
        {
            // Dictionary.Add throws ArgumentException on a key already in target, leaving the
            // pairs copied before it in place.
            source.InsertResolver(pair => target.Add(pair.Key, pair.Value));
        }


        /// <summary>
        ///  Adds all key/value pairs from <paramref name="source"/> to <paramref name="target"/>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CountResolver<T, TT>(this SortedDictionary<T, TT> target, SortedDictionary<T, TT> source)
        {
            // A duplicate key throws here as well, partway through, and earlier pairs stay added.
            source.InsertResolver(pair => target.Add(pair.Key, pair.Value));
        }

        /// <summary>
        /// Adds items from <paramref name="source"/> to <paramref name="target"/>
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PrepareResolver<T, TT>(this HashSet<T> target, HashSet<T> source)
        {
            // HashSet.Add returns false for an item already in target; that item is skipped and
            // the walk goes on, in the set's enumeration order.
            source.InsertResolver(item => target.Add(item));
        }
    }
}
