using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using MusicTag.Consumers;
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// A row of the file list taken for a job: the file's full path and the row's index.
        /// </summary>
        private sealed class MerchantGlobal
        {
            public string _TestsGlobal;
            public int m_InstanceGlobal;
        }

        /// <summary>
        /// Sorts the file list by the column and direction of its SortSetting. The track and disc
        /// columns compare their numbers as numbers, the other columns compare as text.
        /// </summary>
        internal sealed class CustomerMapperStructBuilder : IComparer
        {
            [Serializable]
            public class SortSetting
            {
                public int? Column { get; set; }

                public SortOrder SortOrder { get; set; }
            }

            /// <summary>
            /// Splits a value into runs of non-digits followed by digits; it also matches the empty
            /// string at the end, which ReadSpecification drops.
            /// </summary>
            private static readonly Regex m_PieceRules = new Regex(@"(\D*)(\d*)");

            private readonly SortSetting m_SettingRules;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public CustomerMapperStructBuilder(SortSetting setting) => m_SettingRules = setting;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Compare(object x, object y)
            {
                int column = m_SettingRules.Column.Value;
                string first = ((ListViewItem)x).SubItems[column].Text;
                string second = ((ListViewItem)y).SubItems[column].Text;
                string name = GetColumnHeaderInfos()[column].Name;
                bool numeric = name == "trackstr" || name == "discstr";
                switch (m_SettingRules.SortOrder)
                {
                    case SortOrder.Ascending:
                        return numeric ? ListSpecification(first, second) : string.Compare(first, second);
                    case SortOrder.Descending:
                        return numeric ? ListSpecification(second, first) : string.Compare(second, first);
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Compares piece by piece, so "2" sorts before "10" and "2/12" before "10/12"; when
            /// every shared piece is equal, the value with fewer pieces comes first.
            /// </summary>
            private static int ListSpecification(string first, string second)
            {
                List<(string, string)> firstPieces = ReadSpecification(first);
                List<(string, string)> secondPieces = ReadSpecification(second);
                for (int i = 0; i < firstPieces.Count && i < secondPieces.Count; i++)
                {
                    var (firstText, firstNumber) = firstPieces[i];
                    var (secondText, secondNumber) = secondPieces[i];
                    if (firstText != secondText)
                    {
                        return string.Compare(firstText + firstNumber, secondText + secondNumber);
                    }
                    if (firstNumber != secondNumber)
                    {
                        // An empty or overlong digit run can't be parsed; it falls back to text.
                        if (long.TryParse(firstNumber, out long a) && long.TryParse(secondNumber, out long b) && a != b)
                        {
                            return a.CompareTo(b);
                        }
                        return string.Compare(firstNumber, secondNumber);
                    }
                }
                return firstPieces.Count - secondPieces.Count;
            }

            private static List<(string, string)> ReadSpecification(string value)
            {
                return m_PieceRules.Matches(value).Cast<Match>().Where(m => m.Length > 0).Select(m => (m.Groups[1].Value, m.Groups[2].Value)).ToList();
            }
        }

        /// <summary>
        /// The filter type menu of the status bar.
        /// </summary>
        private sealed class ValueGlobal
        {
            public StateFieldInstance m_BroadcasterGlobal;
            public ToolStripItemCollection setterGlobal;
            public string m_ServiceGlobal;

            internal bool ReflectSpecification(ToolStripMenuItem item) => item.Tag as string == m_ServiceGlobal;
        }

        private sealed class SystemSystemRole
        {
            public ValueGlobal m_ConnectionGlobal;
            public string _ReaderGlobal;

            /// <summary>
            /// Filters the list by this item's field from now on.
            /// </summary>
            internal void ManageSpecification(object sender, EventArgs e)
            {
                m_ConnectionGlobal.m_ServiceGlobal = _ReaderGlobal;
                foreach (ToolStripMenuItem item in m_ConnectionGlobal.setterGlobal)
                {
                    item.Checked = m_ConnectionGlobal.ReflectSpecification(item);
                }
                StateFieldInstance form = m_ConnectionGlobal.m_BroadcasterGlobal;
                form.infoTag.Tag = _ReaderGlobal;
                form.infoTag.Text = Resources.ExcludeProducer.GetString(_ReaderGlobal);
                form.ApplyFilter(true, true);
            }
        }

        /// <summary>
        /// One tag field of the editor: its key, combo box and label.
        /// </summary>
        private sealed class ClassGlobal
        {
            public StateFieldInstance m_IndexerGlobal;
            public Label m_IdentifierGlobal;
            public string observerGlobal;
            public ComboBox _ValGlobal;
            public Action<string> _ExporterGlobal;

            internal void VisitSpecification(string text)
            {
                if (text != m_IdentifierGlobal.Text)
                {
                    m_IdentifierGlobal.Text = text;
                }
            }

            /// <summary>
            /// Marks the label while the field differs from the tag of the one selected file.
            /// </summary>
            internal void MapSpecification(object sender, EventArgs e)
            {
                string title = Resources.ExcludeProducer.GetString(observerGlobal);
                if (m_IndexerGlobal.m_MessageField != null && m_IndexerGlobal._ConsumerSystem.SelectedItems.Count == 1 && m_IndexerGlobal.m_MessageField[observerGlobal] is string value && value != _ValGlobal.Text)
                {
                    _ExporterGlobal(title + "(" + Resources.Modified + ")");
                    return;
                }
                _ExporterGlobal(title);
            }
        }

        /// <summary>
        /// The tag field panels of the editor: each combo box fills its panel beside its buttons.
        /// </summary>
        private sealed class SpecificationContainerConsumer
        {
            public StateFieldInstance m_ItemGlobal;
            public FlowLayoutPanel[] _RuleGlobal;
            public ComboBox[] m_ConfigGlobal;
            public IEnumerator<ComboBox> _ManagerGlobal;
            public Func<KeyValuePair<string, ComboBox>, bool> m_AnnotationGlobal;

            internal bool CalculateSpecification(KeyValuePair<string, ComboBox> field) => field.Value == _ManagerGlobal.Current;

            internal void ReadSpecification(object sender, EventArgs e)
            {
                StateFieldInstance form = m_ItemGlobal;
                form.m_IdentifierField.Width = form.m_StubSystem.Width - form.m_GlobalSystem.Width - form.m_GlobalSystem.Margin.Horizontal - form.m_WatcherSystem.Width - form.m_WatcherSystem.Margin.Horizontal;
            }
        }

        private sealed class ParameterListenerMock
        {
            public SpecificationContainerConsumer _ParamsGlobal;
            public int _PropertyGlobal;

            internal void UpdateSpecification(object sender, EventArgs e)
            {
                Button button = _ParamsGlobal.m_ItemGlobal.LogoutStub()[_PropertyGlobal];
                _ParamsGlobal.m_ConfigGlobal[_PropertyGlobal].Width = _ParamsGlobal._RuleGlobal[_PropertyGlobal].Width - button.Width - button.Margin.Horizontal;
            }
        }

        /// <summary>
        /// Change directory: the folders chosen become the list's folders.
        /// </summary>
        private sealed class DatabaseTokenExporter
        {
            public StateFieldInstance _MethodGlobal;
            public DecoratorContainerConsumer _ExpressionGlobal;
        }

        private sealed class AdvisorGlobalAttribute
        {
            public DatabaseTokenExporter queueRules;
            public List<ListViewFileSettingFileInfo> m_ProcGlobal;

            /// <summary>
            /// Lists a chosen folder, with subfolders when the dialog's check box is ticked.
            /// </summary>
            internal void ResetSpecification(string folder)
            {
                ListViewFileSettingFileInfo info = new ListViewFileSettingFileInfo { DirPath = folder, IncludeSubDir = queueRules._ExpressionGlobal.GetAlsoSaveLrcBesideMusicFile() };
                queueRules._MethodGlobal.GetListViewFileSetting().AddForDir(info);
                m_ProcGlobal.Add(info);
            }
        }

        /// <summary>
        /// Add directory: the folders chosen join the list's folders.
        /// </summary>
        private sealed class RuleDescriptorState
        {
            public StateFieldInstance _ObjectRules;
            public DecoratorContainerConsumer tokenRules;
        }

        private sealed class ThreadStubSerializer
        {
            public RuleDescriptorState systemRules;
            public List<ListViewFileSettingFileInfo> fieldRules;

            internal void WriteSpecification(string folder)
            {
                ListViewFileSettingFileInfo info = new ListViewFileSettingFileInfo { DirPath = folder, IncludeSubDir = systemRules.tokenRules.GetAlsoSaveLrcBesideMusicFile() };
                systemRules._ObjectRules.GetListViewFileSetting().AddForDir(info);
                fieldRules.Add(info);
            }
        }

        /// <summary>
        /// Collects the audio files of folders and paths off the UI thread for the file list.
        /// </summary>
        private sealed class TagRules
        {
            public MerchantSystemContainer m_DescriptorRules;
            public IEnumerable<object> m_StubRules;
            public CancellationTokenSource mapperRules;
            public List<string> _InterceptorRules;
            /// <summary>
            /// The first failure; the search stops there.
            /// </summary>
            public string globalRules;

            internal void LoginSpecification()
            {
                if (!mapperRules.IsCancellationRequested)
                {
                    mapperRules.Cancel();
                }
            }

            internal void InitSpecification() => m_DescriptorRules.SearchSystem(Resources.PostMap());

            /// <summary>
            /// A listed folder keeps its own subfolder choice; a plain folder path is searched with
            /// subfolders, any other path is taken as a file. A folder that no longer exists is
            /// skipped.
            /// </summary>
            internal void CustomizeSpecification()
            {
                foreach (object item in m_StubRules)
                {
                    if (mapperRules.IsCancellationRequested)
                    {
                        return;
                    }
                    ListViewFileSettingFileInfo info = item as ListViewFileSettingFileInfo;
                    string path = info?.DirPath ?? (string)item;
                    try
                    {
                        if (Directory.Exists(path))
                        {
                            if (!PrintSpecification(path, info?.IncludeSubDir ?? true))
                            {
                                return;
                            }
                        }
                        else if (info == null)
                        {
                            ChangeSpecification(path);
                        }
                    }
                    catch (Exception ex)
                    {
                        globalRules = (info != null ? "Open folder " + path + " fail: " : path + ": ") + DatabaseMapper.SearchContainer(ex);
                        return;
                    }
                }
            }

            /// <summary>
            /// False when cancelled.
            /// </summary>
            private bool PrintSpecification(string folder, bool includeSubDir)
            {
                foreach (string file in Directory.EnumerateFiles(folder, "*.*", includeSubDir ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    if (mapperRules.IsCancellationRequested)
                    {
                        return false;
                    }
                    ChangeSpecification(file);
                }
                return true;
            }

            /// <summary>
            /// Takes a file whose extension is one of the allowed audio types.
            /// </summary>
            private void ChangeSpecification(string file)
            {
                string lower = file.ToLower();
                if (codeField.Keys.Any(lower.EndsWith))
                {
                    _InterceptorRules.Add(file);
                }
            }

            internal void ViewSpecification() => DatabaseMapper.ReflectContainer(globalRules);
        }

        /// <summary>
        /// Remove tags: removes every tag of the selected files, keeping what they had in the tags
        /// history for undo.
        /// </summary>
        private sealed class CodeRegistryBridge
        {
            public MerchantSystemContainer containerRegistry;
            public MerchantGlobal[] accountRegistry;
            /// <summary>
            /// Whether read-only files may be made writable.
            /// </summary>
            public bool _ProducerRegistry;
            public CancellationTokenSource registryRegistry;
            public int _InfoRegistry;
            public int _ModelRegistry;
            /// <summary>
            /// The index of the file at hand, and at the end the number of files processed.
            /// </summary>
            public int _ComparatorRegistry;
            public FileInfo _ListenerRegistry;
            public Page requestRegistry;

            internal void WriteBridge()
            {
                if (!registryRegistry.IsCancellationRequested)
                {
                    registryRegistry.Cancel();
                }
            }

            internal void LoginBridge() => containerRegistry.SetupSystem(_ListenerRegistry?.Name, _ComparatorRegistry, accountRegistry.Length, _InfoRegistry, _ModelRegistry, _ComparatorRegistry);

            /// <summary>
            /// Files whose tags were removed, and files that had none, count in _InfoRegistry; files
            /// that can't be read or written count in _ModelRegistry, with their reason.
            /// </summary>
            internal void InitBridge()
            {
                WrapperTagListener listener = new WrapperTagListener(true);
                WrapperTagListener.StartOperation();
                for (; _ComparatorRegistry < accountRegistry.Length && !registryRegistry.IsCancellationRequested; _ComparatorRegistry++)
                {
                    string path = Path.GetFullPath(accountRegistry[_ComparatorRegistry]._TestsGlobal);
                    _ListenerRegistry = new FileInfo(path);
                    try
                    {
                        DatabaseMapper.DestroyContainer(_ListenerRegistry, _ProducerRegistry);
                        DateTime lastWriteTime = _ListenerRegistry.LastWriteTime;
                        using (ConfigDescriptorState state = new ConfigDescriptorState(path))
                        {
                            if (!state.IsOpened())
                            {
                                ForgotBridge(path, state.GetError());
                                _ModelRegistry++;
                                continue;
                            }
                            state.ReadTextFields();
                            state.ReadLyrics();
                            state.ReadAllPictures();
                            ConfigDescriptorState before = WrapperTagListener.CopyTags(state, true);
                            if (state.ResetRegistry())
                            {
                                // A history failure is reported, but the tags are removed all the
                                // same.
                                var (message, serial) = WrapperTagListener.PushTag(path, before, state, listener);
                                if ((message = message ?? WrapperTagListener.PushPictures(before, serial, listener)) != null)
                                {
                                    ForgotBridge(path, message);
                                }
                            }
                            else if (state.GetError() != null)
                            {
                                ForgotBridge(path, state.GetError());
                                _ModelRegistry++;
                                continue;
                            }
                            _InfoRegistry++;
                        }
                        if (Settings.Default.SaveTagsKeepUpdateTime)
                        {
                            _ListenerRegistry.LastWriteTime = lastWriteTime;
                        }
                    }
                    catch (Exception ex)
                    {
                        ForgotBridge(path, ex.Message);
                        _ModelRegistry++;
                    }
                }
                listener.Dispose();
            }

            /// <summary>
            /// Logs a file's problem and adds it to the result, with a general text when there is
            /// no reason.
            /// </summary>
            private void ForgotBridge(string path, string message)
            {
                message = string.IsNullOrWhiteSpace(message) ? Resources.PopDecorator() : message;
                DatabaseMapper.InitContainer(path + ": " + message);
                requestRegistry.ValidateToken(_ListenerRegistry.Name);
                requestRegistry.ValidateToken(message);
            }
        }

        /// <summary>
        /// On closing: the message boxes still open on other threads of the program, to be closed.
        /// </summary>
        private sealed class AuthenticationObjectStub
        {
            public List<IntPtr> writerRegistry;
            /// <summary>
            /// The thread of the main window, whose windows are left alone.
            /// </summary>
            public int _CallbackRegistry;
            public StringBuilder _IssuerRegistry;
            public StringBuilder m_InvocationRegistry;
            private InstanceSystemContainer.ValRegistry m_WindowRegistry;

            /// <summary>
            /// Mono lists the threads of the process without describing them (null entries); those
            /// have no windows to enumerate.
            /// </summary>
            internal bool PrepareBridge(ProcessThread thread) => thread != null && thread.Id != _CallbackRegistry;

            internal void NewBridge(ProcessThread thread) => InstanceSystemContainer.FindListener(thread.Id, m_WindowRegistry ?? (m_WindowRegistry = ReadBridge), IntPtr.Zero);

            /// <summary>
            /// Takes a dialog window ("#32770") whose title is one of the message box titles.
            /// </summary>
            private bool ReadBridge(IntPtr window, int param)
            {
                const int WM_GETTEXT = 13;
                InstanceSystemContainer.EnableListener(window, _IssuerRegistry, _IssuerRegistry.Capacity);
                if (_IssuerRegistry.ToString() == "#32770")
                {
                    InstanceSystemContainer.ViewListener(window, WM_GETTEXT, m_InvocationRegistry.Capacity, m_InvocationRegistry);
                    string title = m_InvocationRegistry.ToString();
                    if (title == Resources.Information || title == Resources.Warning || title == Resources.Confirm)
                    {
                        writerRegistry.Add(window);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// A rename in the list failed.
        /// </summary>
        private sealed class TemplateRegistryBridge
        {
            public ConfigSystemContainer m_StatusRegistry;
            public Exception m_ParserRegistry;

            internal void CheckBridge() => DatabaseMapper.ReflectContainer((m_StatusRegistry.utilsRegistry ?? m_StatusRegistry._WrapperRegistry) + "\n" + m_ParserRegistry.Message);
        }

        private sealed partial class ConfigSystemContainer
        {
            /// <summary>
            /// The file to rename no longer exists.
            /// </summary>
            internal void DisableBridge() => DatabaseMapper.ReflectContainer(messageRegistry + "\n" + Resources.CollectDic());

            /// <summary>
            /// The rename goes into the tags history, so that undo can put it back.
            /// </summary>
            internal void StopBridge()
            {
                using (WrapperTagListener listener = new WrapperTagListener(false))
                {
                    WrapperTagListener.AddUndoRename(messageRegistry, utilsRegistry, listener);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void MoveValue(object a, Size b) => ((Label)a).Size = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CollectValue(object a, object b) => ((Control)a).SizeChanged += (EventHandler)b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ConcatValue(object a, bool b) => ((FileDialog)a).RestoreDirectory = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LogoutValue(object a, bool b) => ((ListView)a).FullRowSelect = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OrderValue(object a, bool b) => ((Form)a).IsMdiContainer = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Color PopValue() => SystemColors.Control;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadValue(object a, int b) => ((SplitContainer)a).SplitterWidth = b;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RunValue(object a, object b) => ((ProccesorTokenExporter)a).QueryToken += (ColumnClickEventHandler)b;
    }
}
