/*
 * Saves the main window's state and settings, and supplies small helper classes for tagging list
 * items, showing messages and collecting dialog windows. InstantiateAuthentication reads the
 * window position on the UI thread and writes the settings file and user settings on a background
 * task. Only after that does it call the given form. ComposerAttrManager filters threads by Id
 * and, for each dialog-class window whose title matches one of three resource strings, stores the
 * handle in rulesThread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Records;
using MusicTagWinApp;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Resolver;
using Newtonsoft.Json;

namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : Form
    {
        private sealed partial class ExceptionAttrManager
        {
            /// <summary>
            /// For each tuple, a non-null second item becomes the Tag of the list item at the index
            /// in the third item, and a null leaves that item's Tag unchanged. The index must lie
            /// within Items or the indexer throws. PopDispatcher runs once, after every tag is
            /// applied.
            /// </summary>
            internal void VisitAdvisor((string, bool) msgWrapper)
            {
                foreach ((string, string, int) entry in m_HelperThread)
                {
                    string tag = entry.Item2;
                    int index = entry.Item3;
                    if (tag != null)
                    {
                        tokenThread.m_ModelItem.Items[index].Tag = tag;
                    }
                }

                tokenThread.PopDispatcher(false, true, true, msgWrapper);
            }
        }

        private sealed class ReponseThread
        {
            public string broadcasterThread;
            public string bridgeThread;
            public string _RefThread;

            /// <summary>
            /// FindReponse receives the new instance, so the fields are filled during construction.
            /// </summary>
            public ReponseThread()
            {
                FindReponse(this);
            }

            internal void ValidateAdvisor()
            {
                using (ProccesorPropertyRecord record = new ProccesorPropertyRecord(false))
                {
                    ProccesorPropertyRecord.PrintMethod(broadcasterThread, bridgeThread, record);
                }
            }

            internal void InstantiateAdvisor()
            {
                // Uses bridgeThread when it is non-null and otherwise _RefThread, then adds a
                // newline and the resource text.
                DispatcherStatusDescriptor.VerifyAttribute((bridgeThread ?? _RefThread) + "\n" + MusicTagWinApp.Properties.Resources.MovePrototype());
            }
        }

        private sealed class ValueThread
        {
            public Exception m_RegistryThread;
            public ReponseThread m_ValThread;

            internal void FlushAdvisor()
            {
                // Applies the same bridgeThread-or-_RefThread choice, followed by the stored
                // exception's message.
                DispatcherStatusDescriptor.VerifyAttribute((m_ValThread.bridgeThread ?? m_ValThread._RefThread) + "\n" + m_RegistryThread.Message);
            }
        }

        private sealed class ComposerAttrManager
        {
            public int _ContainerThread;
            public StringBuilder importerThread;
            public StringBuilder instanceThread;
            public List<IntPtr> rulesThread;
            public SetterDispatcherConsumer.ParameterAuthenticationQueue watcherThread;

            /// <summary>
            /// Returns true for every thread except the one whose Id equals _ContainerThread. For
            /// example, with _ContainerThread 1200, thread 1200 gives false and thread 1300 gives
            /// true.
            /// </summary>
            internal bool DisableAdvisor(ProcessThread thread)
            {
                return thread.Id != _ContainerThread;
            }

            internal void DestroyAdvisor(ProcessThread thread)
            {
                // The callback delegate is created on the first call and cached in watcherThread,
                // so each thread reuses the same instance and the field keeps it referenced.
                SetterDispatcherConsumer.CollectSingleton(thread.Id, watcherThread ?? (watcherThread = new SetterDispatcherConsumer.ParameterAuthenticationQueue(PublishAdvisor)), IntPtr.Zero);
            }

            internal bool PublishAdvisor(IntPtr handle, int param)
            {
                // importerThread's capacity is passed as the buffer length, so the buffer must be
                // sized before use.
                SetterDispatcherConsumer.ForgotSingleton(handle, importerThread, importerThread.Capacity);
                // "#32770" is the Win32 class name of standard dialog boxes, so other windows are
                // skipped.
                if (importerThread.ToString() == "#32770")
                {
                    SetterDispatcherConsumer.ManagePublisher(handle, 13, instanceThread.Capacity, instanceThread);
                    string text = instanceThread.ToString();
                    // A title matching any one of the three resource strings adds the handle.
                    if (text == MusicTagWinApp.Properties.Resources.PushFacade() || text == (string)LogoutReponse() || text == (string)ForgotReponse())
                    {
                        rulesThread.Add(handle);
                    }
                }

                // Returns true whether or not the window matched.
                return true;
            }

            internal static object LogoutReponse()
            {
                return MusicTagWinApp.Properties.Resources.VerifyObserver();
            }

            internal static object ForgotReponse()
            {
                return MusicTagWinApp.Properties.Resources.MapObserver();
            }
        }

        private async void InstantiateAuthentication(AttributeCode form)
        {
            this.MapDispatcher();
            AppSettingData @object = new AppSettingData()
            {
                ListViewFileSetting = this.DeleteSerializer()
            };
            // The position, size and maximized state are read here on the UI thread, before the
            // work moves to the thread pool.
            this.MainFormPosSizeInfo.Location = this.Location;
            this.MainFormPosSizeInfo.Size = this.Size;
            this.MainFormPosSizeInfo.Maximized = this.WindowState == FormWindowState.Maximized;
            await Task.Run(delegate ()
            {
                // FileMode.Create replaces any existing settings file.
                using (FileStream fileStream = new FileStream(MusicTagWinApp.AppSettingData.AppSettingDataPath, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(fileStream, @object);
                }

                MusicTagWinApp.Properties.Settings.Default.SortSetting = JsonConvert.SerializeObject(this.SortSetting);
                MusicTagWinApp.Properties.Settings.Default.MainFormPosSizeInfo = JsonConvert.SerializeObject(this.MainFormPosSizeInfo);
                MusicTagWinApp.Properties.Settings.Default.FilterListViewType = this._RegistryItem.Tag as string;
                MusicTagWinApp.Properties.Settings.Default.FilterListViewKeyword = this._ValueItem.Text;
                MusicTagWinApp.Properties.Settings.Default.LastVersionCode = 14;
                ImporterResolver.CreateCode();
                MusicTagWinApp.Properties.Settings.Default.Save();
                MusicTag.Records.ProccesorPropertyRecord.ConcatMethod();
                MusicTag.Records.ProccesorPropertyRecord.InvokeMethod();
            });
            // Runs only after the background save has completed.
            form.InstantiateAuthentication();
        }
    }
}
