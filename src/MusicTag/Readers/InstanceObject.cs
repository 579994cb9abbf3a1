/*
 * Extension helpers that run an action on each element of a sequence, walk a sequence until a
 * predicate returns false, and copy every entry of one dictionary, sorted dictionary or set into
 * another through that collection's own Add.
 */
namespace MusicTag.Readers
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    internal static class InstanceObject
    {
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetMapper<T>(
            this IEnumerable<T> last,
            Action<T> second)
        {
            foreach (T element in last)
            {
                second(element);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FillMapper<T>(
            this IEnumerable<T> ident,
            Func<T, bool> ord)
        {
            foreach (T element in ident)
            {
                // The walk stops at the first element for which the predicate returns false, so
                // later elements are never visited.
                if (!ord(element))
                {
                    break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ConcatMapper<T, TT>(
            this Dictionary<T, TT> item,
            Dictionary<T, TT> connection)
        {
            // Entries flow from the argument into the receiver. A key already present makes
            // Dictionary.Add throw ArgumentException, and pairs copied before it stay added.
            connection.SetMapper(
                pair =>
                {
                    item.Add(
                        pair.Key,
                        pair.Value);
                });            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MoveMapper<T, TT>(
            this SortedDictionary<T, TT> spec,
            SortedDictionary<T, TT> result)
        {
            // Same copy for sorted dictionaries. The receiver keeps its own key order, and a
            // duplicate key throws as above.
            result.SetMapper(
                pair =>
                {
                    spec.Add(
                        pair.Key,
                        pair.Value);
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalculateMapper<T, TT>(
            this HashSet<T> value,
            HashSet<T> ord)
        {
            // HashSet.Add returns false for an element already in the set; that element is
            // skipped and copying goes on.
            ord.SetMapper(
                element =>
                {
                    value.Add(element);
                });           
        }
               
    }
}
