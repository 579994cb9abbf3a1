/*
 * Refreshes the form's list by running FromOperation on a worker task while the list is held in a
 * batch update with its sorter removed, then puts the sorter back and reports follow-up messages
 * on the UI thread. A given progress form gets the ShowListTag and ShowResult callbacks first and
 * is awaited; without one, the caller blocks until the task ends.
 */
using Fkosoft.IO;
using Fkosoft.Util;
using MusicTag.Descriptors;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using static System.Windows.Forms.ListView;
using MusicTag.Polices;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.IO;
using MusicTagWinApp.Managers;
using MusicTagWinApp.Resolver;
using MusicTagWinApp.Writers;
using MusicTag.Records;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : System.Windows.Forms.Form
    {
        private async void ReloadStatus(RepositoryConsumerWriter frmProgress, TemplateAuthentication[] itemInfos, bool listForMirror, (string FileName, bool Exists)? prevMsgWrapper = null, bool showErrorMessageBox = false, bool refreshStatusAllInfo = false)
        {
            cancellationToken = new CancellationTokenSource();
            fileOpenStart = null;
            processed = 0;

            if (frmProgress != null)
            {
                frmProgress.ViewItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(ShowListTag));
                frmProgress.SortItem(new RepositoryConsumerWriter.ImporterPublisherDispatcher(ShowResult));
            }

            var itemFeedback = new Progress<List<(TemplateAuthentication Log, MusicTagWinApp.Writers.InterpreterConsumerWriter Ret, Dictionary<string, string> Atts)>>(ShowItemResults);

            // Get and restore current list association
            var itemInfoCollectionAssoc = new TagItemAttribute();
            var itemInfoListViewItemSorter = m_ModelItem.ListViewItemSorter;

            // The saved sorter is restored only in the BeginInvoke block at the end, after
            // EndUpdate, so the list is not re-sorted while the refresh adds items.
            m_ModelItem.ListViewItemSorter = null;

            // Unassociate temporarily for speed
            m_ModelItem.BeginUpdate();

            var resultTask = Task.Run((new Action(() =>
            {
                // The result goes into the refreshed field from the worker thread; the code after
                // the wait below runs only once this assignment has finished.
                refreshed = FromOperation(true, listForMirror);
            })
            ), cancellationToken.Token);

            if (frmProgress == null)
            {
                // With no progress form, the UI thread blocks on Wait, and DoEvents then handles
                // the window messages queued in the meantime.
                resultTask.Wait();
                Application.DoEvents();
            }
            else
            {
                await resultTask;
            }

            // RevertStatus runs before EndUpdate, so its list changes fall inside the same batch
            // update.
            RevertStatus(3, refreshStatusAllInfo);
            m_ModelItem.EndUpdate();

            if (frmProgress != null)
            {
                frmProgress.PrintItem();
            }

            BeginInvoke(new Action(() =>
            {
                m_ModelItem.ListViewItemSorter = itemInfoListViewItemSorter;

                // For example, ("a.mp3", true) sends "a.mp3" to VerifyAttribute and ("a.mp3",
                // false) sends it to AddAttribute; a null tuple skips both.
                if (prevMsgWrapper.HasValue)
                {
                    if (prevMsgWrapper.Value.Exists)
                    {
                        DispatcherStatusDescriptor.VerifyAttribute(prevMsgWrapper?.FileName);
                    }
                    else
                    {
                        DispatcherStatusDescriptor.AddAttribute(prevMsgWrapper?.FileName);
                    }
                }

                // AddConsumer is called only when showErrorMessageBox is true, because && stops at
                // a false left side.
                if (showErrorMessageBox && itemInfoCollectionAssoc.AddConsumer() > 0)
                {
                    DispatcherStatusDescriptor.VerifyAttribute(itemInfoCollectionAssoc.ToString());
                }
            }));
        }
    }
}
