/*
 * Drives the tag-field combo boxes from the per-key value counts and change lists that the
 * reader's InstantiateInitializer map holds. TestsItemComp tests a row's subitem against a search
 * text and counts a row's values. InstanceRules reads a row's value for a key and forwards it,
 * with that key's counts and change list, to a stored callback. ResolverRules and ParamsRules act
 * on one (key, combo) pair at a time: they reset the combo, load a value into it, or sync its item
 * list and text from the counts. Every handler indexes InstantiateInitializer() by the pair's key,
 * so a key missing from that map throws KeyNotFoundException.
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
using MusicTag.Printers;
using MusicTag.Internals;
using MusicTag.Elements;
using MusicTag.Enums;
using MusicTag.Logging;
using MusicTag.Pools;
using MusicTag.Properties;
using MusicTag.Spells;
using MusicTag.Wrappers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Enumerable = System.Linq.Enumerable;
using static MusicTag.Helpers.ControlHelper;
using MusicTagWinApp.Consumers;
using static System.Windows.Forms.ListView;
using MusicTag.Dispatcher.Features.RecordFragments;
using static MusicTag.Helpers.AssetExts;

namespace MusicTag.Readers
{
    partial class StateAuthenticationReader
        : Form
    {
        /// <summary>
        /// _AccountRules is the row being examined, and _DatabaseRules supplies both the search
        /// text (setterRules) and the reader (infoRules).
        /// </summary>
        private sealed class TestsItemComp
        {
            public ListViewItem _AccountRules;
            public ResolverRules _DatabaseRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TestsItemComp()
            { }


            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CustomizeEvent(int sum_v)
            {
                // Case-insensitive substring test on one subitem: "The Beatles" contains "beat",
                // so the result is true. An empty setterRules matches every subitem because
                // IndexOf returns 0 for "", and an index past the row's subitems throws
                // ArgumentOutOfRangeException.
                return _AccountRules.SubItems[sum_v].Text.IndexOf(_DatabaseRules.setterRules, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ChangeEvent(KeyValuePair<string, (Dictionary<string, int> v1, List<(string, bool)> v2)> config)
            {
                // Counts up only, in the same way as the counting holders; a value seen for the
                // first time is also appended to the change list as (value, false).
                var key = config.Key;
                var (cust, util) = config.Value;

                string value = _DatabaseRules.infoRules.StopRequest( _AccountRules, key
                );

                int count;

                if (cust.TryGetValue(value, out count))
                {
                    count++;

                    cust[value] = count;
                }
                else
                {
                    cust.Add(value, 1);

                    util.Add((value, false));
                }
            }
        }


    
        /// <summary>
        /// Adapter that turns a key/(counts, changes) entry into the four arguments of
        /// publisherRules; all three fields must be set before TestEvent runs.
        /// </summary>
        private sealed class InstanceRules
        {
            public ListViewItem _AttrRules;
            public Action<
                string,
                Dictionary<string, int>,
                List<(string, bool)>,
                string
                > publisherRules;
            public IndexerRules m_CustomerRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public InstanceRules() { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void TestEvent(
                KeyValuePair<
                  string,
                  (
                    Dictionary<
                      string,
                      int>
                    v1,
                    List<(
                      string,
                      bool)>
                    v2)
                  > reference
            )
            {
                var key = reference.Key;
                var (map, att) = reference.Value;

                // The lookup goes through the reader held by the IndexerRules, and the row is the
                // one that IndexerRules.RemoveEvent stored.
                string
                  value = m_CustomerRules.errorRules.StopRequest(
                    _AttrRules, key
                  );

                // The callback decides how the counts change; DestroyEvent matches this signature
                // and counts up or down from the selection state.
                publisherRules(key, map, att, value);
            }
        }


        
        /// <summary>
        /// infoRules is the owning reader, and setterRules is the text that TestsItemComp searches
        /// for.
        /// </summary>
        private sealed class ResolverRules
        {
            public StateAuthenticationReader infoRules;
            public string setterRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ResolverRules()
            { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void MapEvent(KeyValuePair<string, ComboBox> info)
            {
                var key = info.Key;
                var cbo = info.Value;

                // The key must exist in the map; its counts and change list are the ones shared
                // with the counting handlers.
                var (map, att) = infoRules.InstantiateInitializer()[key];

                infoRules.ResolveRequest( cbo
                  );

                // The combo is left with empty text after ResolveRequest has run on it.
                cbo.Text = "";

                // Clearing both collections makes the next counting pass start from zero; for
                // example, {"Rock": 3} with ("Rock", false) pending becomes empty.
                map.Clear(); att.Clear();
            }
        }


     

        /// <summary>
        /// m_DescriptorRules is the owning reader, and proccesorRules supplies the text that
        /// UpdateEvent loads for a key.
        /// </summary>
        private sealed class ParamsRules
        {
            public StateAuthenticationReader m_DescriptorRules;
            public SchemaPrinterConsumer proccesorRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ParamsRules()
            { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void UpdateEvent(KeyValuePair<string, ComboBox> v)
            {
                string key = v.Key;
                ComboBox cbo = v.Value;

                (
                  var _,
                  List<
                    (
                      string,
                      bool)>
                    att
                )
                  = m_DescriptorRules.
                    InstantiateInitializer()[key];

                m_DescriptorRules.ResolveRequest( cbo
                );

                // PushAlgo is called with the pair's key, so each combo gets the consumer's value
                // for its own field.
                cbo.Text = proccesorRules.PushAlgo(
                  v.Key);

                // Non-blank text is also added as an item, without checking for an existing entry.
                if ( !string.IsNullOrWhiteSpace( cbo.Text ) )
                {
                	cbo.Items.Add( cbo.Text );
                }
                else if ( cbo.Text == "" )
                {
                  // Assigning "x" first means the final assignment of "" is a real change from "x"
                  // rather than a repeat of the current empty text.
                  cbo.Text = "x";
                	cbo.Text = "";
                }

                // Only the change list is cleared; the counts for the key are kept.
                att.Clear();
            }

            /// <summary>
            /// Syncs one combo with the current counts: pending changes are applied to its items,
            /// and its text becomes the single shared value or "&lt;keep&gt;" when values differ.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
            internal void AssetEvent( KeyValuePair<string, ComboBox> asset )
            {
                var filter = new ConnectionExpressionFilter();

                string key = asset.Key;

                var reponse = asset.Value;

                filter.reponseRules = reponse;

                (var info, var detail) = m_DescriptorRules.InstantiateInitializer()[ key ];

                // The "lyrics" key takes the other branch, where its changes are dropped instead
                // of being applied to the items.
                if ( key != "lyrics" )
                {
                    // Changes are applied in list order and then cleared, so a later call does not
                    // apply them again.
                    detail.ForEach( filter.CollectEvent );

                    detail.Clear();

                    // Example: {"Rock": 3} shows "Rock", while {"Rock": 2, "Jazz": 1} or an empty
                    // dictionary shows "<keep>".
                    if (info.Count == 1)
                    {
                        var tive = info.First().Key;

                        // For the comment key, this one specific shared value is shown as "<keep>"
                        // rather than as itself.
                        if ( tive == "Y\tT" && key == "comment" )
                        {
                            if (reponse.Text != "<keep>")
                            {
                                reponse.Text = "<keep>";
                            }
                        }
                        else
                        {
                            reponse.Text = tive;
                        }
                    }
                    else
                    {
                        if ( reponse.Text != "<keep>" )
                        {
                            reponse.Text = "<keep>";
                        }
                    }
                }
                else
                {
                    // For lyrics the text is "" only when every counted value is "", and otherwise
                    // "<keep>": even a single shared non-empty lyric such as {"la": 2} shows
                    // "<keep>".
                    detail.Clear();

                    m_DescriptorRules.ResolveRequest( reponse );

                    if ( info.Count == 1 && info.First().Key == "" )
                    {
                        if ( reponse.Text != "" )
                        {
                            reponse.Text = "";
                        }
                    }
                    else
                    {
                        if ( reponse.Text != "<keep>" )
                        {
                            reponse.Text = "<keep>";
                        }
                    }
                }
            }

            /// <summary>
            /// Resets one combo to empty text and clears its change list while keeping its counts,
            /// like UpdateEvent without loading a value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void InsertEvent(KeyValuePair<string, ComboBox> item)
            {
                string key = item.Key;

                ComboBox cbo = item.Value;

                (
                  var _,
                  List<
                    (
                      string,
                      bool)>
                    att
                )
                  = m_DescriptorRules.
                    InstantiateInitializer()[key];

                m_DescriptorRules.ResolveRequest(cbo);

                cbo.Text = "";

                att.Clear();
            }
        }
    }
}
