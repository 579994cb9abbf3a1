using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// Undoes the renames of the last operation: each file goes back from its current path to
        /// the path it had, then the rows that named it are pointed at that path and read again.
        /// </summary>
        private async void UndoRenames(MerchantSystemContainer frmProgress)
        {
            GetterStubSerializer undo = new GetterStubSerializer();
            undo.m_ObjectRegistry = frmProgress;
            undo.m_InterceptorRegistry = this;
            undo.procRules = new CancellationTokenSource();
            undo.m_ObjectRegistry.SortSystem(undo.ReflectBridge);
            undo.tokenRegistry = WrapperTagListener.LastRenames;
            undo._QueueRegistry = 0;
            undo._SystemRegistry = 0;
            undo._TagRegistry = 0;
            undo._MapperRegistry = 0;
            undo.fieldRegistry = null;
            undo.m_ObjectRegistry.CancelSystem(undo.EnableBridge);
            undo.descriptorRegistry = new Page();
            // Cancel stops the worker before its next file; the file being moved is finished.
            try
            {
                await Task.Run(undo.MoveBridge, undo.procRules.Token);
            }
            catch (OperationCanceledException)
            {
            }

            // Rows are matched on the current path (Item2); a failed entry leaves its row as it is.
            List<MerchantGlobal> merchantGlobals = new List<MerchantGlobal>();
            for (int i = 0; i < AllRows.Count; i++)
            {
                ListViewItem listItem = AllRows[i].Item1;
                (string, string, bool) entry = undo.tokenRegistry.Find(e => e.Item2 == listItem.Tag as string);
                if (entry.Item1 != null)
                {
                    if (!entry.Item3)
                    {
                        listItem.Tag = entry.Item1;
                    }
                    merchantGlobals.Add(new MerchantGlobal { m_InstanceGlobal = i, _TestsGlobal = listItem.Tag as string });
                }
            }
            undo.m_ObjectRegistry.PrepareSystem();
            (string, bool) result = default;
            result.Item2 = false;
            if (undo.tokenRegistry.Count > 1)
            {
                result.Item1 = string.Format(Resources.StartDic() + "\n" + Resources.PublishDic(), undo._SystemRegistry, undo._TagRegistry, undo._MapperRegistry, undo._QueueRegistry) + "\n" + undo.descriptorRegistry.ToString();
            }
            else if (undo._SystemRegistry > 0)
            {
                result.Item1 = Resources.StartDic() + "\n" + undo.descriptorRegistry.ToString();
            }
            else
            {
                result.Item1 = undo.descriptorRegistry.ToString();
                result.Item2 = true;
            }
            // Cleared after the rows were matched: the renames just made back are not undone again.
            WrapperTagListener.StartOperation();
            RefreshTags(merchantGlobals.ToArray(), false, true, true, result, true);
        }

        private sealed partial class GetterStubSerializer
        {
            internal void EnableBridge()
            {
                if (_QueueRegistry < tokenRegistry.Count)
                {
                    m_ObjectRegistry.PushSystem(Resources.SetDecorator() + fieldRegistry?.Name, _QueueRegistry, tokenRegistry.Count, _SystemRegistry, _TagRegistry, _MapperRegistry, tokenRegistry.Count);
                }
            }

            /// <summary>
            /// Moves each file back. A file that is gone counts as skipped, a move that throws as
            /// failed; both mark their entry failed so that its row keeps its path.
            /// </summary>
            internal void MoveBridge()
            {
                WrapperTagListener listener = new WrapperTagListener(true);
                for (; _QueueRegistry < tokenRegistry.Count && !procRules.IsCancellationRequested; _QueueRegistry++)
                {
                    var (restore, current, _) = tokenRegistry[_QueueRegistry];
                    fieldRegistry = new FileInfo(current);
                    string message = Resources.CollectDic();
                    try
                    {
                        if (fieldRegistry.Exists)
                        {
                            fieldRegistry.MoveTo(restore);
                            m_InterceptorRegistry.GetListViewFileSetting().UpdateForAnyFile(current, restore);
                            WrapperTagListener.AddUndoRename(current, restore, listener);
                            _SystemRegistry++;
                            continue;
                        }
                        _MapperRegistry++;
                    }
                    catch (Exception ex)
                    {
                        message = ex.Message;
                        _TagRegistry++;
                    }
                    DatabaseMapper.InitContainer(current + ": " + message);
                    descriptorRegistry.ValidateToken(fieldRegistry.Name);
                    descriptorRegistry.ValidateToken(message);
                    tokenRegistry[_QueueRegistry] = (restore, current, true);
                }
                listener.Dispose();
            }
        }
    }
}
