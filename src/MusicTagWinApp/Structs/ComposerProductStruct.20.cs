/*
 * Saves the form's state when it closes and holds small helper objects for related work. The
 * closing handler puts a reference to the form and a new AppSettingData into a TaskParams. It then
 * stores the window position when the form is visible and calls OrderEvent. OrderEvent
 * binary-serializes the AppSettingData to a file, writes sort, position and filter values into
 * application settings, saves them, and calls static ServerProduct methods. The other nested
 * classes build messages from shared strings or an exception, and gather window handles whose
 * looked-up texts match fixed values.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using MusicTag.Producers;
using System.Windows.Forms;
using System.Drawing;
using MusicTag.Maps;
using MusicTagWinApp.Common;
using MusicTagWinApp.Configurations;
using static MusicTagWinApp.Common.AttrResolver;
using MusicTag.Consumers;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct: Form
    {
        /// <summary>
        /// Runs on the UI thread; the file and settings work completes before the handler returns,
        /// so live form state is read on the UI thread.
        /// </summary>
        private async void ComposerProductStruct_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form reference lets OrderEvent read sort, position and filter state, which is
            // stored on the form rather than copied into TaskParams.
            TaskParams _TaskParams = new TaskParams()
            {
                m_FieldParams = this
            };
            this.ConnectDispatcher();
            _TaskParams._WorkerParams = new AppSettingData()
            {
                ListViewFileSetting = this.ResolveMerchant()
            };
            
            // A hidden form keeps its earlier MainFormPosSizeInfo values, and OrderEvent
            // serializes those unchanged.
            if (this.Visible)
            {
                this.MainFormPosSizeInfo.Location = this.Location;
                this.MainFormPosSizeInfo.Size = this.Size;
                // When the form is maximized, Location and Size hold the maximized bounds, so the
                // flag is needed to restore the right state.
                this.MainFormPosSizeInfo.Maximized = this.WindowState == FormWindowState.Maximized ? true : false;
            }

            // Closing is held open until settings are written.
            _TaskParams.OrderEvent();
        }

        /// <summary>
        /// Carries the values snapshotted on the UI thread into the save.
        /// </summary>
        private sealed class TaskParams
        {
            public AppSettingData _WorkerParams;
            public ComposerProductStruct m_FieldParams;
            internal void OrderEvent()
            {
                // FileMode.Create empties any existing file, so each close replaces its contents.
                // The using block closes the file before the settings are saved.
                using (System.IO.FileStream fs = new FileStream(AppSettingData.AppSettingDataPath, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(fs, _WorkerParams);
                }
                Settings.Default.SortSetting = JsonConvert.SerializeObject(m_FieldParams.SortSetting);
                Settings.Default.MainFormPosSizeInfo = JsonConvert.SerializeObject(m_FieldParams.MainFormPosSizeInfo);
                // The "as" cast gives null when Tag is not a string, so a null filter type is
                // stored.
                Settings.Default.FilterListViewType = m_FieldParams.globalAdapter.Tag as string;
                Settings.Default.FilterListViewKeyword = m_FieldParams.m_AdvisorAdapter.Text;
                // The constant 16 is written on every close.
                Settings.Default.LastVersionCode = 16;
                DecoratorAlgoMap.CalculateResolver();
                // This call stores all the assignments above, so any setting changed after it is
                // not included in this save.
                Properties.Settings.Default.Save();

                // VerifyAdapter runs before StopAdapter, and both run only after the settings are
                // saved.
                MusicTagWinApp.Configurations.ServerProduct.VerifyAdapter();

                MusicTagWinApp.Configurations.ServerProduct.StopAdapter();
            }
        }

        private sealed class ContextParams
        {
            public string serverParams;
            public string _PoolParams;
            public string m_ConfigParams;
            public ContextParams()
            {
            }
            internal void ResetEvent()
            {
                // The ServerProduct built with false is disposed once RestartAdapter returns.
                using (Configurations.ServerProduct key = new Configurations.ServerProduct(false))
                    Configurations.ServerProduct.RestartAdapter(serverParams, _PoolParams, key);
            }
            internal void ValidateEvent()
            {
                // A null _PoolParams falls back to m_ConfigParams. For example, with a null
                // _PoolParams and "x", the text is "x", a newline, then the resource text.
                RuleResolver.MapAlgo((_PoolParams ?? m_ConfigParams) + "\n" + Resources.CancelGlobal());
            }
        }

        private sealed class SetterParams
        {
            public Exception bridgeParams;
            public ContextParams producerParams;
            internal void RestartEvent()
            {
                // producerParams must be set, since its fields are read without a null check. The
                // exception message follows the newline.
                RuleResolver.MapAlgo((producerParams._PoolParams ?? producerParams.m_ConfigParams) + "\n" + bridgeParams.Message);
            }
        }

        private sealed class ExceptionServiceWatcher
        {
            public int m_StructParams;
            public StringBuilder m_ListenerParams;
            public StringBuilder m_RefParams;
            public List<IntPtr> _VisitorParams;
            public InterpreterAlgo filterParams;
            internal bool ListEvent(ProcessThread reference)
            {
                // Returns false only for the thread whose Id equals m_StructParams, which filters
                // that one thread out.
                return reference.Id != m_StructParams;
            }
            internal bool LoginEvent(IntPtr ident, int size_vis)
            {
                // Capacity is passed as the limit, so m_ListenerParams must be allocated with its
                // capacity in advance.
                AddSystem(ident, m_ListenerParams, m_ListenerParams.Capacity);
                if (m_ListenerParams.ToString() == "#32770")
                {
                    RegisterSystem(ident, 13, m_RefParams.Capacity, m_RefParams);
                    var str = m_RefParams.ToString();
                    // Only handles whose text equals one of the three resource strings are
                    // collected.
                    if (str == Resources.ForgotFactory() || str == Resources.FindFactory() || str == Resources.DestroyFactory())
                        _VisitorParams.Add(ident);
                }
                // Always returns true, so the callback never stops the enumeration early.
                return true;
            }
            internal void RunEvent(ProcessThread i)
            {
                // The callback delegate is created on the first call and cached, so later RunEvent
                // calls reuse it.
                IncludeSystem(i.Id, filterParams ?? (filterParams = new InterpreterAlgo(LoginEvent)), IntPtr.Zero);
            }
        }
    }
}
