/*
 * Loads a value for the policy combo box on a worker thread while the printer consumer can cancel
 * that load. The handler first hands AdvisorRules.NewEvent to the consumer through RestartRules
 * and then runs ConnectEvent with Task.Run under AdvisorRules' token. On success it writes the
 * result into m_PolicyDefinition and calls SetupRules. On cancellation it returns without touching
 * the combo. ClientRules is a separate predicate that matches a column header by name.
 */
using AudioDashBoard.Types.Contexts;
using AudioDashBoard.Views.Contexts;
using AudioDashBoard.Views.Controls;
using AudioDashBoard.Views.Lexcodes;
using AudioDashBoard.Views.Responses;
using Microsoft.VisualBasic;
using MusicTag.Bridges;
using MusicTag.Composer;
using MusicTag.Designed;
using MusicTag.Dispatcher;
using MusicTag.Dispatcher.Features;
using MusicTag.Driver;
using MusicTag.Elements;
using MusicTag.Enums;
using MusicTag.Helpers;
using MusicTag.Internals;
using MusicTag.Logging;
using MusicTag.Pools;
using MusicTag.Printers;
using MusicTag.Properties;
using MusicTag.Spells;
using MusicTag.Wrappers;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Consumers;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Enumerable = System.Linq.Enumerable;
using ListView = System.Windows.Forms.ListView;
using static MusicTag.Helpers.ControlHelper;
using static Ext.CaseExts;
using static Ext.FormatExts;
using MusicTagWinApp.Identifiers;
using static System.Windows.Forms.ListView;
using MusicTag.Dispatcher.Features.RecordFragments;
using MusicTag.Dispatcher.Features.ConsumerClients;
using Ext.Controllers;
using Newtonsoft.Json;
using static MusicTag.Helpers.AssetExts;

namespace MusicTag.Readers
{
    partial class StateAuthenticationReader
        : Form
    {
        /// <summary>
        /// Predicate holder for finding a column header; exporterRules must be assigned before
        /// InvokeEvent is used, for example as a lambda target in a search over headers.
        /// </summary>
        private sealed class ClientRules
        {
            public string exporterRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ClientRules()
            { }


            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool InvokeEvent(
              CollectionAuthenticationDispatcher.ColumnHeaderInfo def
            )
            {
                // String == is an ordinal, case-sensitive comparison, so "Artist" does not match
                // "artist"; a null exporterRules matches only a header whose Name is null.
                return def.Name == exporterRules;
            }
        }


    
        /// <summary>
        /// State shared between the UI-thread handler and the worker task; the handler sets all
        /// three fields before starting the task.
        /// </summary>
        private sealed class AdvisorRules
        {
            public CancellationTokenSource m_TokenRules;
            public IssuerPrinterConsumer m_SingletonRules;
            public AlgoItem _ConfigurationRules;

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public AdvisorRules()
            { }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void NewEvent()
            {
                // Cancelling first means a ConnectEvent that has not started yet is never run, and
                // one that is running sees the request through the token it passed to Invoke;
                // SetupRules then runs on this cancel path, which is why the handler's cancel
                // branch does not call it again.
                m_TokenRules.Cancel();

                m_SingletonRules.SetupRules();
            }

            [System.Runtime.CompilerServices.MethodImpl(
              System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string ConnectEvent()
            {
                // The delegate from SetOrder receives the token, and its result goes through
                // ResetOrder; a null from Invoke or from ResetOrder becomes "", so the combo is
                // given an empty string rather than null.
                return _ConfigurationRules

                  .SetOrder().Invoke( m_TokenRules )?.
                  ResetOrder() ?? "";
            }
        }


        async private void Reset_Once_Error_Payload_When_Set_Closing(IssuerPrinterConsumer form, AlgoItem lyricInfo)
        {
            AdvisorRules advisor = new AdvisorRules();

            advisor.m_SingletonRules = form;
            advisor._ConfigurationRules = lyricInfo;
            advisor.m_TokenRules = new CancellationTokenSource();

            // Registering before Task.Run means a cancel request raised at any point after this
            // line reaches the token.
            advisor.m_SingletonRules.RestartRules( advisor.NewEvent );
            // The combo is read before the await; when this handler starts on the UI thread, the
            // code after the await resumes there, so setting Text is done on the UI thread.
            ComboBox combo_r = m_PolicyDefinition;
            string text;
            try
            {
                text = await Task.Run( advisor.ConnectEvent, advisor.m_TokenRules.Token );
            }
            catch ( OperationCanceledException )
            {
                // A cancelled run leaves the combo text unchanged, and SetupRules has already been
                // called by NewEvent.
                return;
            }
            combo_r.Text = text;

            // On success SetupRules runs only after the new text is in place.
            advisor.m_SingletonRules.SetupRules();
        }
    }
}
