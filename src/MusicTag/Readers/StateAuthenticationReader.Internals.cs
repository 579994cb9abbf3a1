/*
 * Runs on the UI thread after a load to put back the list view sorter that was saved before the
 * load and then to report messages through ValueItemComp. A pending caller message goes to
 * MoveAuthentication when its flag is true and to PrepareAuthentication otherwise. When error
 * boxes were requested and the parser reports a positive count, its text also goes to
 * MoveAuthentication.
 */
using AudioDashBoard.Views.Contexts;
using AudioDashBoard.Views.Controls;
using AudioDashBoard.Views.Responses;
using AudioDashBoard.Views.Lexcodes;
using AudioDashBoard.Types.Contexts;
using Microsoft.VisualBasic;
using MusicTag.Composer;
using MusicTag.Designed;
using MusicTag.Dispatcher;
using MusicTag.Dispatcher.Features;
using MusicTag.Elements;
using MusicTag.Enums;
using MusicTag.Helpers;
using MusicTag.Internals;
using MusicTag.Pools;
using MusicTag.Printers;
using MusicTag.Properties;
using MusicTag.Spells;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using Enumerable = System.Linq.Enumerable;
using static MusicTag.Helpers.ControlHelper;
using static Ext.CaseExts;
using static Ext.FormatExts;
using System.Web;

namespace MusicTag.Readers
{
    partial class StateAuthenticationReader
        : Form
    {
        private sealed partial class CreatorProducerExpression
        {
            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CheckEvent()
            {
                // Assigning the saved sorter to ListViewItemSorter re-sorts the rows once, now
                // that they have all been added.
                m_WriterRules._FacadeGetter.ListViewItemSorter = observerRules;

                // A null strategyRules means the caller passed no message, and then nothing is
                // shown for it.
                if ( strategyRules != null )
                {
                    if ( strategyRules.Value.Item2 )
                    {
                        ValueItemComp.MoveAuthentication( strategyRules?.Item1
                        );
                    }
                    else
                    {
                        ValueItemComp.PrepareAuthentication( strategyRules?.Item1
                        );
                    }
                }

                // The && short-circuits, so ComputeDecorator is not called at all when proxyRules
                // is false; with a count of 0 nothing is shown.
                if ( proxyRules && _ParserRules.ComputeDecorator() > 0 )
                {
                    ValueItemComp.MoveAuthentication( _ParserRules.ToString()
                    );
                }
            }
        }
    }
}
