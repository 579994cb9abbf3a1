/*
 * Keeps per-field value counts in step with list view selection and turns count changes into edits
 * of a combo box's item list. For each tag key, the reader's InstantiateInitializer map holds a
 * value-to-count dictionary and a list of (value, flag) changes. A true flag means the value's
 * count fell to zero, and a false flag means the value was newly seen. IndexerRules.RemoveEvent
 * wraps a row and a callback in an InstanceRules and gives its TestEvent to QueryFactory together
 * with that map. DestroyEvent is a callback of the matching shape that counts up or down depending
 * on whether the item was selected. ResolverDefinitionAttribute and CodeDecoratorContainer only
 * count up, and ConnectionExpressionFilter applies a change list to a combo box.
 */
using AudioDashBoard.Types.Contexts;
using AudioDashBoard.Views.Contexts;
using AudioDashBoard.Views.Controls;
using AudioDashBoard.Views.Lexcodes;
using AudioDashBoard.Views.Responses;
using Microsoft.VisualBasic;
using MusicTag.Composer;
using MusicTag.Dispatcher;
using MusicTag.Dispatcher.Features;
using MusicTag.Designed;
using MusicTag.Elements;
using MusicTag.Logging;
using MusicTag.Properties;
using MusicTag.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Object = System.Object;
using Enumerable = System.Linq.Enumerable;
using static MusicTag.Helpers.ControlHelper;
using static Ext.CaseExts;

namespace MusicTag.Readers
{
    partial class StateAuthenticationReader
    {
        /// <summary>
        /// reponseRules must be assigned before CollectEvent is passed to a list's ForEach.
        /// </summary>
        private sealed class ConnectionExpressionFilter
        {
            public ComboBox reponseRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ConnectionExpressionFilter()
            { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CollectEvent((string, bool) def)
            {
                (string text, bool ret) = def;

                // Null or empty values are skipped, so a blank value is never added to the items
                // or removed from them.
                if (!string.IsNullOrEmpty(text))
                {
                    if (ret)
                    {
                        // Removing a value that is not in the list leaves the items unchanged.
                        reponseRules.Items.Remove(text);
                    }
                    else
                    {
                        // Items.Add does not check for an existing entry, so the same value can
                        // appear twice if it is flagged new twice.
                        reponseRules.Items.Add(text );
                    }
                }
            }
        }


        
        /// <summary>
        /// errorRules is the owning reader used for value lookups, and _ProductRules is the
        /// selection event whose IsSelected decides whether DestroyEvent counts up or down.
        /// </summary>
        private sealed class IndexerRules
        {
            public StateAuthenticationReader errorRules;
            public ListViewItemSelectionChangedEventArgs _ProductRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public IndexerRules()
            { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void RemoveEvent(
                ListViewItem init,
                Action<
                    string,
                    Dictionary<
                      string,
                      int>,
                    List<
                      (
                        string,
                        bool)>,
                    string>
                result
            )
            {
                // The InstanceRules carries the row and the callback so that TestEvent can read
                // the row's value for each key and forward it.
                InstanceRules instance = new InstanceRules();

                instance.m_CustomerRules = this;
                instance._AttrRules = init;
                instance.publisherRules = result;

                // QueryFactory receives the reader's key-to-(counts, changes) map and TestEvent as
                // the action for its entries.
                MusicTag.Bridges.ProccesorAlgoBridge.QueryFactory( errorRules.InstantiateInitializer(),  new Action<
                      KeyValuePair<
                        string,
                        (Dictionary<
                          string,
                          int>
                        v1,
                        List<
                          (
                            string,
                            bool)>
                        v2)>
                      >(instance.TestEvent));
            }

            /// <summary>
            /// Updates one key's counts for one row's value: selecting counts up, deselecting
            /// counts down, and the change list records values that appear or disappear.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void DestroyEvent( string item, Dictionary<string, int> cust, List<(string, bool)> util, string value
            )
            {
                // Null and whitespace-only values are all folded into "", so they share a single
                // counter.
                if (string.IsNullOrWhiteSpace(value))
                    value = "";

                int count;

                // Example: with cust {"Rock": 1} and a deselected row whose value is "Rock", count
                // becomes 0, the entry is removed and ("Rock", true) is appended; if the row is
                // selected instead, cust becomes {"Rock": 2} and nothing is appended.
                if (cust.TryGetValue(value, out count))
                {
                    if (_ProductRules.IsSelected) count++;
                    else
                        count--;

                    // A count that drops to zero or below removes the value, so cust never holds
                    // non-positive counts.
                    if (count > 0)
                    {
                        cust[value] = count;
                    }
                    else
                    {
                        cust.Remove(value);

                        util.Add((value, true));
                    }
                }
                else
                {
                    // A value not in cust is added only on selection; deselecting an unknown value
                    // changes neither collection.
                    if (_ProductRules.IsSelected)
                    {
                        cust.Add(value, 1);

                        util.Add((value, false));
                    }
                }
            }
        }



        
        /// <summary>
        /// Counts a row's value for each key, reaching the reader through refRules.infoRules; it
        /// only counts up, so it suits a fresh pass over rows rather than selection toggles.
        /// </summary>
        private sealed class ResolverDefinitionAttribute
        {
            public ListViewItem adapterRules;
            public ResolverRules refRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ResolverDefinitionAttribute()
            { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CancelEvent(
                KeyValuePair<
                  string,
                  (
                    Dictionary<
                      string,
                      int>
                    v1,
                    List<(string, bool)>
                    v2)
                  > v
            )
            {
                var key = v.Key;
                var (map, att) = v.Value;

                // The value is used as StopRequest returns it, without DestroyEvent's
                // blank-to-empty folding, so "" and " " are counted separately here.
                var value =
                  refRules.infoRules.StopRequest(
                    adapterRules, key
                  );

                int count;

                // Example: map {"Jazz": 2} with value "Jazz" becomes {"Jazz": 3} and nothing is
                // appended; value "Pop" adds {"Pop": 1} and ("Pop", false).
                if (map.TryGetValue(value, out count))
                {
                    count++;

                    map[value] = count;
                }
                else
                {
                    map.Add(value, 1);

                    // Only the first occurrence of a value is recorded as a change; later rows
                    // with the same value only raise its count.
                    att.Add((value, false));
                }
            }
        }



        /// <summary>
        /// Same counting as ResolverDefinitionAttribute, but it holds the reader directly in
        /// m_FilterRules instead of going through a ResolverRules.
        /// </summary>
        private sealed class CodeDecoratorContainer
        {
            public ListViewItem listenerRules;
            public StateAuthenticationReader m_FilterRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CodeDecoratorContainer()
            { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void RunEvent(
                KeyValuePair<
                  string,
                  (
                    Dictionary<
                      string,
                      int>
                    v1,
                    List<(string, bool)>
                    v2)
                  > reference
            )
            {
                var key = reference.Key;
                var (map, att) = reference.Value;

                var value =
                  m_FilterRules.StopRequest(
                    listenerRules, key
                  );

                int count;

                if (map.TryGetValue(value, out count))
                {
                    count++;

                    map[value] = count;
                }
                else
                {
                    map.Add(value, 1);

                    att.Add((value, false));
                }
            }
        }
    }
}
