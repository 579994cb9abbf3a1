/*
 * Nested helper classes of the ComposerProductStruct form hold the form and other values that its
 * event handlers and background work need. Some of them size a combo box to fill what is left of
 * its panel, make a menu item the only checked one, or build a label title that gets a marker when
 * the edited value differs from the stored one. ResolverIdentifier walks a mixed list of folder
 * settings and path strings and collects every file whose lowercased path ends with a key of
 * reponseInterpreter. It hands each folder to ProductServiceMock, which enumerates the files and
 * passes each one back through a filter delegate. Every walk stops at the first rejected file, at
 * an exception, or once the shared CancellationTokenSource is cancelled. Each instance's public
 * fields must be set before its methods run, because none of the constructors initialise anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MusicTag.Consumers;
using static MusicTag.Descriptors.RulesProduct;
using MusicTag.Descriptors;
using MusicTagWinApp.Common;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Ext;
using MusicTagWinApp.Factorys;
using MusicTagWinApp.Implements;
using MusicTagWinApp.Models;
using MusicTagWinApp.Properties;
using Newtonsoft.Json;

namespace MusicTagWinApp.Structs
{
    internal partial class ComposerProductStruct : Form
    {
        private sealed partial class ak
        {
            #region System functions

            /// <summary>
            /// Returns the instanceList field of the given ProccesorList unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            
            internal string il(
                ComposerProductStruct.ProccesorList lvii)
            {
                return lvii.instanceList;
            }

            /// <summary>
            /// Returns the same field as il, with the same signature.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string im(
                ComposerProductStruct.ProccesorList lvii)
            {
                return lvii.instanceList;
            }

            /// <summary>
            /// Builds a three-part tuple: instanceList, a default (null) middle string, and
            /// methodList.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal (string instanceList, string, int methodList) io(
                ComposerProductStruct.ProccesorList lvii)
            {
                return (lvii.instanceList, default, lvii.methodList);
            }

            /// <summary>
            /// Returns the same tuple shape as io: instanceList, a null middle element, and
            /// methodList.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal (string instanceList, string, int methodList) ip(
                ComposerProductStruct.ProccesorList lvii)
            {
                return (lvii.instanceList, default, lvii.methodList);
            }

            /// <summary>
            /// Returns the same tuple shape as io and ip.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal (string instanceList, string, int methodList) iq(
                ComposerProductStruct.ProccesorList lvii)
            {
                return (lvii.instanceList, default, lvii.methodList);
            }

            /// <summary>
            /// True only for a setting that is not Disabled and for which IsAnyFile() returns
            /// false, so an enabled "any file" entry is rejected as well.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool ir(
                ListViewFileSettingFileInfo info)
            {
                return !info.Disabled && !info.IsAnyFile();
            }

            /// <summary>
            /// Selects zero characters from index 0 of the combo box, which leaves no text
            /// highlighted and puts the caret at the start.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void it(
                System.Windows.Forms.ComboBox cb)
            {
                InvokeBase(cb,0,0);
            }

            /// <summary>
            /// Removes every double quote first and then trims the whitespace at both ends, so a
            /// value like  "a b"  with outer spaces comes back as a b. A null value throws on
            /// Replace.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal string iu(
                string value)
            {
                return (string)CallBase(value.Replace("\"", ""));
            }

            /// <summary>
            /// Forwards the window handle to AttrResolver.EnableSystem with the constant 16 and two
            /// zero pointers as the remaining arguments.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void iv(
                nint hwnd)
            {
                AttrResolver.EnableSystem(
                    hwnd,
                    16,
                    System.IntPtr.Zero, System.IntPtr.Zero);
            }

            /// <summary>
            /// Takes no input and always returns true.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InsertBase()
            {
                return true;
            }

            /// <summary>
            /// Takes no input and always returns false.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalcBase()
            {
                return false;
            }

            /// <summary>
            /// Casts the argument to ComboBox, so any other type throws InvalidCastException before
            /// Select runs.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InvokeBase(object comboBox, int start, int length)
            {
                ((ComboBox)comboBox).Select(start, length);
            }

            /// <summary>
            /// The argument must be a string; the cast throws for other types, and the trimmed copy
            /// is returned as object.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object CallBase(object text)
            {
                return ((string)text).Trim();
            }
#endregion
        }

        /// <summary>
        /// Shared state for the layout handlers: a cursor over combo boxes, parallel arrays of
        /// combo boxes and their panels, the owning form, and a pair predicate.
        /// </summary>
        private sealed class ReponseDatabaseItem
        {
            #region Variable declarations
            /// <summary>
            /// MoveSpecification compares against Current, so this enumerator must have been
            /// advanced with MoveNext before the predicate is used.
            /// </summary>
            public IEnumerator<ComboBox> issuerList;
            /// <summary>
            /// Indexed together with _MessageList and the form's ForgotMerchant() list; ItemList
            /// uses the same index into all three.
            /// </summary>
            public ComboBox[] candidateList;
            public FlowLayoutPanel[] _MessageList;
            public ComposerProductStruct collectionList;
            /// <summary>
            /// Typed to match MoveSpecification, a predicate over name-to-ComboBox pairs.
            /// </summary>
            public Func<KeyValuePair<string, ComboBox>, bool> m_AttrList;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReponseDatabaseItem()
            {
            }
#endregion
            #region Internal functions

            /// <summary>
            /// Compares by reference, so it matches the one dictionary entry whose ComboBox is the
            /// same instance as the enumerator's current item, whatever the key is.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool MoveSpecification(
                KeyValuePair<string, ComboBox> spec)
            {
                return spec.Value == issuerList.Current;
            }
            
             /// <summary>
             /// Event-handler signature. Sets m_MockInterpreter's width to m_AlgoContainer's width
             /// minus the widths and horizontal margins of its two siblings. Example: 800 - 120 - 3
             /// - 3 (_SystemContainer) - 200 - 3 - 3 (m_ProcessContainer) = 468.
             /// </summary>
             [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void CollectSpecification(
                object asset, EventArgs e)
            {
                // _SystemContainer's left margin is read directly and its right margin through
                // ReflectBase; both are subtracted once each.
                collectionList.m_MockInterpreter.Width =
                    collectionList.m_AlgoContainer.Width
                    - LoginBase(collectionList._SystemContainer)
                    - collectionList._SystemContainer.Margin.Left
                    - ReflectBase(collectionList._SystemContainer).Right
                    - LoginBase(collectionList.m_ProcessContainer)
                    - ReflectBase(collectionList.m_ProcessContainer).Left
                    - ReflectBase(collectionList.m_ProcessContainer).Right;
            }

            /// <summary>
            /// Returns the width of any Control; non-Control arguments throw InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int LoginBase(object control)
            {
                return ((Control)control).Width;
            }

            /// <summary>
            /// Returns the Margin of any Control; Padding is a struct, so the caller gets a value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Padding ReflectBase(object control)
            {
                return ((Control)control).Margin;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PopBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CalculateBase()
            {
                return false;
            }
#endregion
        }

        /// <summary>
        /// Per-row handler state; m_StatusList is the row index used to pick the combo box, its
        /// panel and its sibling control.
        /// </summary>
        private sealed class ItemList
        {
            #region Variable declarations
            public int m_StatusList;
            public ReponseDatabaseItem m_DicList;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ItemList()
            {
            }
#endregion
            #region Internal functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void AssetSpecification(
                object sender, EventArgs caller)
            {
                // The combo box takes the panel width minus the sibling's width and both side
                // margins. Example: panel 300, sibling 80 with margins 3 and 3, gives 214. The
                // index must be valid in all three collections, and ForgotMerchant() is called
                // three times.
                m_DicList.candidateList[m_StatusList].Width = m_DicList._MessageList[m_StatusList].Width -
                                                              m_DicList.collectionList.ForgotMerchant()[m_StatusList]
                                                                  .Width -
                                                              m_DicList.collectionList.ForgotMerchant()[m_StatusList]
                                                                  .Margin.Left -
                                                              m_DicList.collectionList.ForgotMerchant()[m_StatusList]
                                                                  .Margin.Right;
            }
#endregion
            #region System functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PublishBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool InterruptBase()
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Menu-selection state: the menu's item collection, the owning form, the tag value to
        /// match, and a cached callback.
        /// </summary>
        private sealed class ListContainerConfig
        {
            #region Variable declarations
            /// <summary>
            /// ConnectionList unchecks every entry here before checking the clicked one.
            /// </summary>
            public ToolStripItemCollection m_RepositoryList;
            public ComposerProductStruct m_IndexerList;
            public string _AnnotationList;
            /// <summary>
            /// Filled lazily by ConnectionList so that repeated clicks post the same delegate
            /// instance.
            /// </summary>
            public Action _ExpressionList;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ListContainerConfig()
            {
            }
#endregion
            #region Internal functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void MapSpecification()
            {
                // Calls the form's PushDispatcher with both flags true; runs when the posted
                // BeginInvoke callback fires.
                m_IndexerList.PushDispatcher(true,true);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool SetSpecification(
                ToolStripMenuItem item)
            {
                // The `as` cast yields null for a non-string Tag, so such an item matches only
                // when _AnnotationList is itself null; strings compare by value.
                return item.Tag as string == _AnnotationList;
            }
#endregion
            #region System functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool SelectBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AssetBase()
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Per-menu-item click handler; _BaseList is the value that ends up in globalAdapter.Tag
        /// for this item.
        /// </summary>
        private sealed class ConnectionList
        {
            #region Variable declarations
            public string _BaseList;
            public ListContainerConfig _ModelList;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ConnectionList()
            {
            }
#endregion
            #region Internal functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void SetupSpecification(
                object info, EventArgs cont)
            {
                // `as` gives null when the sender is not a ToolStripMenuItem, and then the Checked
                // assignment below throws.
                ToolStripMenuItem menuItem = info as ToolStripMenuItem;
                // The direct cast throws InvalidCastException if the collection holds any other
                // item type, such as a separator.
                foreach (object s in _ModelList.m_RepositoryList)
                {
                    ((ToolStripMenuItem)s).Checked = false;
                }

                // Checked last, after clearing all the items, so exactly one entry is left
                // checked.
                menuItem.Checked = true;
                // globalAdapter shows the item's caption, while its Tag carries the separate
                // _BaseList value.
                _ModelList.m_IndexerList.globalAdapter.Text =
                    menuItem.Text;
                _ModelList.m_IndexerList.globalAdapter.Tag =
                    _BaseList;
                // BeginInvoke posts the refresh to the form's message queue, so PushDispatcher
                // runs after this click handler returns. The ??= pattern creates the delegate once
                // and reuses it.
                _ModelList.m_IndexerList.BeginInvoke(
                    _ModelList._ExpressionList ??
                    (_ModelList._ExpressionList = _ModelList.MapSpecification
                    ));
            }
#endregion
            #region System functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PrintBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PushBase()
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Title-label state: the label, the resource key, the editing combo box, the sink for the
        /// computed title, and the form.
        /// </summary>
        private sealed class ClassList
        {
            #region Variable declarations
            public Label m_TagList;
            public string iteratorList;
            public ComboBox m_StateList;
            public Action<string> _SchemaList;
            public ComposerProductStruct m_MockList;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ClassList()
            {
            }
#endregion
            #region Internal functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void NewSpecification(string init)
            {
                // Skips the assignment when the text is already equal, so an unchanged title
                // causes no Text update.
                if (init != m_TagList.Text)
                {
                    m_TagList.Text = init;
                }
            }

            /// <summary>
            /// Resolves the title from the resource key iteratorList. The marker suffix "(" +
            /// RunBroadcaster() + ")" is added only when _FacadeInterpreter exists, exactly one
            /// item is selected in queueContainer, and the stored value for the key is a string
            /// that differs from the combo text. Example: stored "Rock", combo "Pop" gives the
            /// title with the marker; in every other case the plain title goes to _SchemaList.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void InitSpecification(
                object info, EventArgs pol)
            {
                string title = Resources.InsertBroadcaster
                    .GetString(iteratorList);
                if (m_MockList._FacadeInterpreter != null)
                {
                    if (m_MockList.queueContainer.SelectedItems.Count == 1)
                    {
                        // A null or non-string stored value fails the pattern, so it gives the
                        // plain title and not a marker.
                        if (
                            m_MockList._FacadeInterpreter[
                                    iteratorList]
                                is string original && original !=
                            m_StateList
                                .Text)
                        {
                            _SchemaList(title + "(" + Resources
                                           .RunBroadcaster() +
                                       ")");
                            return;
                        }

                        _SchemaList(title);
                    }
                    else
                    {
                        _SchemaList(title);
                    }
                }
                else
                {
                    _SchemaList(title);
                }
            }
#endregion
            #region System functions

            /// <summary>
            /// Takes no input and always returns true.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RestartBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool CheckBase()
            {
                return false;
            }

            /// <summary>
            /// Casts all four arguments to string; a null string is concatenated as empty, while a
            /// non-string throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SetupBase(
                object first,
                object second,
                object third,
                object fourth)
            {
                return (string)first + (string)second + (string)third + (string)fourth;
            }
            #endregion
        }

        /// <summary>
        /// Pairs the configuration with the form for ReaderList, which reads MapAdapter() and
        /// ResolveMerchant() through it.
        /// </summary>
        private sealed class CodeResolverPage
        {
            #region Variable declarations
            public ProductContainerConfig wrapperList;
            public ComposerProductStruct valueList;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public CodeResolverPage()
            {
            }
#endregion
        }

        /// <summary>
        /// Collects, in m_ProcList, each folder setting that it registers.
        /// </summary>
        private sealed class ReaderList
        {
            #region Variable declarations
            public List<ListViewFileSettingFileInfo> m_ProcList;
            public CodeResolverPage m_TokenIdentifier;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReaderList()
            {
            }
#endregion
            #region Internal functions

            /// <summary>
            /// Builds a folder setting whose IncludeSubDir comes from MapAdapter(). It registers
            /// the setting with ResolveMerchant().AddForDir and then appends it to m_ProcList, so
            /// both hold the same instance.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void EnableSpecification(
                string reference)
            {
                ListViewFileSettingFileInfo setting = new ListViewFileSettingFileInfo()
                {
                    DirPath =
                        reference,
                    IncludeSubDir =
                        m_TokenIdentifier.wrapperList
                            .MapAdapter()
                };
                m_TokenIdentifier.valueList
                    .ResolveMerchant().AddForDir(setting);

                m_ProcList.Add(setting);
            }
#endregion
            #region System functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ConcatBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ViewBase()
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Same pairing as CodeResolverPage, used by MapParamsCollection.
        /// </summary>
        private sealed class ServiceIdentifier
        {
            #region Variable declarations
            public ProductContainerConfig _ProductIdentifier;
            public ComposerProductStruct interpreterIdentifier;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ServiceIdentifier()
            {
            }
#endregion
        }

        /// <summary>
        /// Same pattern as ReaderList, but it appends to containerIdentifier and reaches the form
        /// through ServiceIdentifier.
        /// </summary>
        private sealed class MapParamsCollection
        {
            #region Variable declarations
            public List<ListViewFileSettingFileInfo> containerIdentifier;
            public ServiceIdentifier _AdapterIdentifier;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public MapParamsCollection()
            {
            }
#endregion
            #region Internal functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void TestSpecification(
                string asset)
            {
                ListViewFileSettingFileInfo setting = new ListViewFileSettingFileInfo()
                {
                    DirPath =
                        asset,
                    IncludeSubDir =
                        _AdapterIdentifier._ProductIdentifier
                            .MapAdapter()
                };
                _AdapterIdentifier.interpreterIdentifier
                    .ResolveMerchant().AddForDir(setting);

                containerIdentifier.Add(setting);
            }
#endregion
            #region System functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IncludeBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PrepareBase()
            {
                return false;
            }
            #endregion
        }
        /// <summary>
        /// State for one scan: the cancellation source, the progress form, the collected matches,
        /// the input items, the last error message and the cached file filter.
        /// </summary>
        private sealed class ResolverIdentifier
        {
            #region Variable declarations
            /// <summary>
            /// Shared with ProductServiceMock through m_DatabaseIdentifier, so one Cancel stops the
            /// outer item loop, the per-folder file loop and the suffix loop.
            /// </summary>
            public CancellationTokenSource parserIdentifier;
            public RulesProduct dispatcherIdentifier;
            /// <summary>
            /// Receives each accepted path once per time it is passed to RegisterSpecification;
            /// nothing here removes duplicates.
            /// </summary>
            public List<string> _MerchantIdentifier;
            /// <summary>
            /// Only ListViewFileSettingFileInfo and string items are acted on; items of any other
            /// type are skipped.
            /// </summary>
            public IEnumerable<object> m_IdentifierIdentifier;
            /// <summary>
            /// Set only in the catch blocks, to the message of the failing item;
            /// DisableSpecification hands it on.
            /// </summary>
            public string paramsIdentifier;
            public Func<string, bool> algoIdentifier;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ResolverIdentifier()
            {
            }
#endregion
            #region Internal functions

            /// <summary>
            /// Cancel is called only when no cancellation has been requested yet.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void GetSpecification()
            {
                if (!parserIdentifier.IsCancellationRequested)
                {
                    parserIdentifier.Cancel();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void SortSpecification()
            {
                // Passes the resource text from DeleteAdvisor() to the progress form's
                // RunContainer.
                dispatcherIdentifier.RunContainer(
                    Properties.Resources.DeleteAdvisor());
            }

            /// <summary>
            /// Walks the input items in order and stops at the first of these: cancellation, a
            /// folder scan that returns false, a file rejected by the filter, or an exception,
            /// which it records in paramsIdentifier.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void ExcludeSpecification()
            {
                ProductServiceMock scanner = new ProductServiceMock();
                scanner.m_DatabaseIdentifier = this;
                // The filter delegate is created once and cached in algoIdentifier, and the
                // scanner uses that same delegate for every file.
                scanner._SystemIdentifier = algoIdentifier ??
                                            (algoIdentifier =
                                                this.RegisterSpecification
                                            );
                Func<ListViewFileSettingFileInfo, bool> scanDirectory = new
                    Func<ListViewFileSettingFileInfo,
                        bool>(
                        scanner.CompareSpecification
                    );
                using IEnumerator<object>
                    enumerator = m_IdentifierIdentifier.GetEnumerator();
                while (RegisterBase(enumerator))
                {
                    object item = enumerator.Current;
                    if (parserIdentifier.IsCancellationRequested)
                    {
                        break;
                    }

                    // A folder setting whose directory does not exist is skipped silently: nothing
                    // is recorded, and the string check below does not match it either.
                    if (item is ListViewFileSettingFileInfo listViewFileSettingFileInfoItem
                       )
                    {
                        try
                        {
                            if (Directory.Exists(
                                    listViewFileSettingFileInfoItem
                                        .DirPath))
                            {
                                // continue moves to the next item; the break below ends the whole
                                // walk once the folder scan returns false.
                                if (scanDirectory.Invoke(
                                        listViewFileSettingFileInfoItem)
                                   )
                                {
                                    continue;
                                }

                                break;
                            }
                        }
                        catch (Exception inner)
                        {
                            paramsIdentifier =
                                "Open folder " +
                                listViewFileSettingFileInfoItem
                                    .DirPath +
                                " fail: " +
                                RuleResolver.RunAlgo(
                                    inner);
                            break;
                        }
                    }

                    // A plain path is scanned recursively when it names a directory; otherwise it
                    // is passed straight to the filter as a file, with no existence check.
                    if (item is string filepath)
                    {
                        try
                        {
                            if (Directory.Exists(
                                    filepath))
                            {
                                // A folder given as a string always includes its subdirectories,
                                // unlike settings, which carry their own IncludeSubDir.
                                if (scanDirectory.Invoke(new ListViewFileSettingFileInfo() { DirPath = filepath, IncludeSubDir = true }))
                                {
                                    continue;
                                }

                                break;
                            }

                            if (scanner._SystemIdentifier.Invoke(
                                    filepath))
                            {
                                continue;
                            }

                            break;
                        }
                        catch (Exception inner)
                        {
                            paramsIdentifier =
                                filepath + ": " +
                                RuleResolver.RunAlgo(inner);
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// Lowercases the path and compares it with each key of reponseInterpreter using
            /// EndsWith, so only lowercase keys can match. Example: "Song.FLAC" becomes "song.flac"
            /// and matches a key ".flac". It adds the path at the first matching key and returns
            /// false only on cancellation; a path that matches no key is skipped, but true is still
            /// returned.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool RegisterSpecification(
                string init)
            {
                foreach (string item in ComposerProductStruct
                             .reponseInterpreter.Keys)
                {
                    if (parserIdentifier
                        .IsCancellationRequested)
                    {
                        return false;
                    }

                    if (!init.ToLower()
                            .EndsWith(item))
                    {
                        continue;
                    }

                    _MerchantIdentifier
                        .Add(init);
                    break;
                }

                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal void DisableSpecification()
            {
                // Hands the recorded error text, which may be null if nothing failed, to
                // RuleResolver.MapAlgo.
                RuleResolver.MapAlgo(
                    paramsIdentifier);
            }
#endregion
            #region System functions

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ForgotBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool GetBase()
            {
                return false;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RegisterBase(
                object enumerator)
            {
                // Advances any enumerator through the non-generic interface; a non-IEnumerator
                // argument throws InvalidCastException.
                return ((System.Collections.IEnumerator)enumerator).MoveNext();
            }
            #endregion
        }

        /// <summary>
        /// Scans one folder's files and feeds each one to the filter delegate; m_DatabaseIdentifier
        /// supplies the shared cancellation source.
        /// </summary>
        private sealed class ProductServiceMock
        {
            #region Variable declarations
            public Func<string, bool> _SystemIdentifier;
            public ResolverIdentifier m_DatabaseIdentifier;
#endregion
            #region Public constructors

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ProductServiceMock()
            {
            }
#endregion
            #region Internal functions

            /// <summary>
            /// Enumerates "*.*" lazily, recursing only when IncludeSubDir is set. It returns false
            /// on cancellation or at the first file the filter rejects, and true when every file is
            /// accepted, which includes an empty folder. Enumeration exceptions propagate to the
            /// caller.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal bool CompareSpecification(
                ListViewFileSettingFileInfo instance)
            {
                using IEnumerator<string> files =
                    Directory.EnumerateFiles(instance.DirPath, "*.*",
                        instance.IncludeSubDir
                            ? SearchOption.AllDirectories
                            : SearchOption.TopDirectoryOnly).GetEnumerator();
                while (files.MoveNext())
                {
                    string file = files.Current;
                    if (m_DatabaseIdentifier.parserIdentifier
                        .IsCancellationRequested)
                    {
                        return false;
                    }

                    if (_SystemIdentifier(file))
                    {
                        continue;
                    }

                    return false;
                }

                return true;
            }
#endregion
            #region System functions

            /// <summary>
            /// Disposes any IDisposable; other argument types throw InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CollectSetter(
                object disposable)
            {
                ((System.IDisposable)disposable).Dispose();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RevertBase()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool RemoveSetter()
            {
                return false;
            }
#endregion
        }

        [StructLayout(LayoutKind.Auto)]
        private partial struct al :
            System.Runtime.CompilerServices.IAsyncStateMachine
        {
            public int iw;

            public System.Runtime.CompilerServices.AsyncVoidMethodBuilder ix;

            /// <summary>
            /// frmProgress has the same type as ResolverIdentifier.dispatcherIdentifier.
            /// </summary>
            public RulesProduct frmProgress;

            /// <summary>
            /// anyFileInfos has the same element type as ResolverIdentifier.m_IdentifierIdentifier,
            /// the scan's input sequence.
            /// </summary>
            public IEnumerable<object> anyFileInfos;

            private ResolverIdentifier iy;

            public ComposerProductStruct iz;

            private ManagerList ja;

            private ManagerList jb;

            private System.Runtime.CompilerServices.TaskAwaiter jc;
        }
    }
}
