/*
 * Generic extension helpers that run a callback over each element of a sequence. The three merge
 * methods copy every entry of a source collection into a target by passing each item through
 * PostCustomer.
 */
using System;
using System.Collections.Generic;

namespace MusicTag.Factories
{
    internal static class MethodParserFactory
    {
        public static void PostCustomer<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T t in source) { action(t); }
        }
        public static void LoginCustomer<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            // Iteration stops at the first element whose predicate returns false, after that
            // element has been tested.
            foreach (T t in source) { if (!predicate(t)) break; }
        }
        public static void ResolveCustomer<T, TT>(this Dictionary<T, TT> target, Dictionary<T, TT> source)
        {
            // Dictionary.Add throws on a key already in target; pairs copied before that key stay
            // in target.
            source.PostCustomer(pair => target.Add(pair.Key, pair.Value));
        }
        public static void FillCustomer<T, TT>(this SortedDictionary<T, TT> target, SortedDictionary<T, TT> source)
        {
            source.PostCustomer(pair => target.Add(pair.Key, pair.Value));
        }
        public static void ExcludeCustomer<T, TT>(this HashSet<T> target, HashSet<T> source)
        {
            // HashSet.Add skips values already present, so duplicates are dropped without error.
            source.PostCustomer(value => target.Add(value));
        }
    }
}
