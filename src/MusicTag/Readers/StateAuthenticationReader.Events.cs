/*
 * Loads tag data for a set of items into the list view off the UI thread. The handler copies its
 * arguments and a new cancellation source into a CreatorProducerExpression that the worker and UI
 * callbacks share. Progress reports go to VerifyEvent, and the load itself runs in InitEvent. The
 * list view's sorter is removed and drawing is suspended around the load. CheckEvent is queued at
 * the end to restore the sorter and report messages.
 */
using AudioDashBoard.Views.Contexts;
using AudioDashBoard.Views.Controls;
using AudioDashBoard.Views.Responses;
using AudioDashBoard.Views.Lexcodes;
using AudioDashBoard.Types.Contexts;
using Microsoft.VisualBasic;
using MusicTag.Composer;
using MusicTag.Designed;
using MusicTag.Elements;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTag.Readers
{
    partial class StateAuthenticationReader
        : Form
    {
        private async void Reset_Once_List_Of_Changed(MapItemComp frmProgress, RegistryPool[] itemInfos, bool listForMirror, (string, bool)? prevMsgWrapper, bool showErrorMessageBox, bool refreshStatusAllInfo)
        {
            CreatorProducerExpression state = new CreatorProducerExpression();

            state.m_WriterRules = this;
            state.m_StateRules = frmProgress;
            state.m_AnnotationRules = itemInfos;
            state._EventRules = listForMirror;
            state.strategyRules = prevMsgWrapper;
            state.proxyRules = showErrorMessageBox;
            state.interceptorRules = new CancellationTokenSource();
            state.m_StubRules = null;
            state._FieldRules = 0;

            if ( state.m_StateRules != null )
            {
                // VisitEvent and RegisterEvent are hooked to the progress window only when one is
                // supplied; without it the load has no such hooks.
                state.m_StateRules.StartGetter( new MapItemComp.AttrDefinitionAttribute( state.VisitEvent ) );
                state.m_StateRules.RateGetter( new MapItemComp.AttrDefinitionAttribute( state.RegisterEvent ) );
            }

            // Progress<T> captures the synchronization context current at construction, so
            // creating it here on the UI thread makes VerifyEvent run on the UI thread even though
            // reports come from the worker.
            state._ComparatorRules = new Progress<List<(RegistryPool, SchemaPrinterConsumer, Dictionary<string, string>)>>
              ( state.VerifyEvent );

            state._ParserRules = new PrinterGetterID();

            // The sorter is saved and cleared so that rows added during the load are not sorted
            // one by one; CheckEvent puts it back.
            state.observerRules = _FacadeGetter.ListViewItemSorter;

            _FacadeGetter.ListViewItemSorter = null;
            // BeginUpdate here pairs with the EndUpdate after RestartRequest.
            _FacadeGetter.BeginUpdate();

            // The load runs off the UI thread; with a progress window the UI stays responsive via
            // await, without one the caller blocks until tags are read and the row results posted
            // meanwhile are then added before the refresh.
            Task task = Task.Run( state.InitEvent, state.interceptorRules.Token
                );

            if ( state.m_StateRules != null ) await task;
            else
            {
                task.Wait();
                Application.DoEvents();
            }

            RestartRequest( 3, refreshStatusAllInfo
            );

            _FacadeGetter.EndUpdate();

            // The progress window is updated only after EndUpdate, once the list view is drawing
            // again.
            if ( state.m_StateRules != null ) state.m_StateRules.UpdateGetter();

            // BeginInvoke queues CheckEvent to run after the current message finishes, so sorting
            // and messages come after the list view is redrawn.
            BeginInvoke( new Action( state.CheckEvent )
            );
        }
    }
}
