/*
 * Runs a tag-editing form's background work and keeps its per-tag combo boxes in step with the
 * list view. GenerateTemplate sets up a watcher, freezes the list view, runs the watcher's work on
 * the thread pool, and then finishes on the UI side. Small closure classes count how often each
 * tag value occurs among list items, using the table from AssetError: per tag, a dictionary of
 * counts and a list of pending (value, remove) changes, which CompareProxy later applies to the
 * combo box items. ConvertProxy and NotifyProxy run a lookup in the background behind a
 * cancellable progress form. BridgeParser passes an image through ErrorService helpers and stores
 * the resulting bytes with an image/jpeg type and the image's size.
 */
using MusicTag.Factories;
using MusicTag.Producers;
using MusicTag.Watchers;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Queues;
using MusicTagWinApp.Wrappers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTag.Filters;

internal partial class ContextIdentifierFilter
    : Form
{
    /// <summary>
    /// Being async void, this returns control to the caller at the first await, and exceptions do
    /// not reach the caller. The order is fixed: hook the progress form, freeze the list view, run
    /// CloneProxy off this thread, then refresh, unfreeze and queue CustomizeProxy.
    /// </summary>
    private async void GenerateTemplate(
        ResolverPredicateProducer frmProgress, IssuerParserFactory[] itemInfos, string[] rules
        , bool listForMirror, NameValueCollection commonSettings, Dictionary<string, string> replaceInfosOfFrameInfos
        , bool refreshStatusAllInfo, (string listViewIndex, bool selected)? prevMsgWrapper
        , IDictionary<string, string> nameByTypeTagFieldMapForSet, IDictionary<string, string> nameByTagFieldMapForRef, IDictionary<string, string> nameByTagFieldMapForReplace
        , IDictionary<string, string> nameByTagFieldMapForAdd, IDictionary<string, string> nameByTagFieldMapForChange, IDictionary<string, string> nameByTagFieldMapForDelete
        , IDictionary<string, string> nameValueByTagFieldMapForSet, IDictionary<string, string> nameValueByTagFieldMapForRef, IDictionary<string, string> nameValueByTagFieldMapForReplace
        , Dictionary<int, IDictionary<string, object>> settingHistoryOfTagFieldsList, bool showErrorMessageBox)
    {
        #region 描画(後始
        // All state that the background work and its callbacks share travels on this one watcher,
        // so each call gets its own cancellation source and freshly set fields.
        StrategyOrderWatcher watcher = new StrategyOrderWatcher
        { _GlobalParser = frmProgress, processParser = itemInfos, stateParser = listForMirror, _StrategyParser = this, _FacadeParser = prevMsgWrapper, _ValParser = showErrorMessageBox, consumerParser = new CancellationTokenSource(), m_StatusParser = null, _InitializerParser = 0 };

        if (watcher._GlobalParser != null)
        {
            // The progress form receives the watcher's DestroyProxy and ConnectProxy before any
            // work starts, so both are in place for the whole run.
            watcher._GlobalParser.DestroySetter(watcher.DestroyProxy);
            watcher._GlobalParser.ComputeSetter(watcher.ConnectProxy);
        }

        // Progress<T> captures the synchronization context current at construction, so ResetProxy
        // batches reported from the worker are posted to that context instead of running on the
        // pool thread.
        watcher.m_ConnectionParser = new Progress<System.Collections.Generic.List<System.ValueTuple<ContextIdentifierFilter.IssuerParserFactory, StructCustomer, System.Collections.Generic.Dictionary<string, string>>>>(watcher.ResetProxy);

        watcher.m_RefParser = new();
        watcher._GetterParser = this.initializerSetter.ListViewItemSorter;    // ソート順変更の影響を受けないようにするため、対象項目をコレクションせる前に記録
        // With no sorter, the list view does not re-sort while items change. BeginUpdate also
        // holds off repainting until the matching EndUpdate below.
        this.initializerSetter.ListViewItemSorter = null;
        this.initializerSetter.BeginUpdate();

        // The token only keeps CloneProxy from starting if it is already cancelled; once
        // CloneProxy is running, it sees cancellation only by checking the token itself.
        var asyncMainProcessing = Task.Run(watcher.CloneProxy, watcher.consumerParser.Token);

        if (watcher._GlobalParser != null)
        {
            // With a progress form, the UI thread stays free while awaiting, so Progress callbacks
            // run as they arrive.
            await asyncMainProcessing;
        }
        else
        {
            // Without a progress form, this thread blocks until the work ends, and a fault or
            // cancellation surfaces here as an AggregateException.
            asyncMainProcessing.Wait();
            // Progress callbacks posted while the UI thread was blocked are run here.
            Application.DoEvents();
        }
        // Runs only after the background work has finished, so it sees the final item state.
        this.ExcludeTemplate(3, refreshStatusAllInfo);

        this.initializerSetter.EndUpdate();

        watcher._GlobalParser?.RegisterSetter();

        // BeginInvoke queues CustomizeProxy on the form's message loop, so it runs after this
        // method has returned rather than inside it.
        this.BeginInvoke(new Action(watcher.CustomizeProxy));
        #endregion
    }

    /// <summary>
    /// Tracks, per tag value, how many selected list items carry it as the selection changes one
    /// item at a time; m_ImporterParser tells whether the change is a select or a deselect.
    /// </summary>
    private sealed class MessagePrinterTemplate
    {
        internal ContextIdentifierFilter m_ExpressionParser;
        internal ListViewItemSelectionChangedEventArgs m_ImporterParser;
        internal void CalculateProxy(ListViewItem task, Action<string, Dictionary<string, int>, List<(string tagValue, bool isDefaultValue)>, string> cfg)
        {
            RequestParser selector = new() { m_WatcherParser = this, _TokenParser = task, m_InvocationParser = cfg };
            // ListProxy takes one entry shaped like the AssetError table and forwards it to cfg
            // together with this item's text for that tag.
            MethodParserFactory.PostCustomer(m_ExpressionParser.AssetError(), selector.ListProxy);
        }
        internal void OrderProxy(string tagName, Dictionary<string, int> second, List<(string tagValue, bool isDefaultValue)> tag, string tagValue)
        {
            // Blank and whitespace-only values are counted together under the empty string.
            if (string.IsNullOrWhiteSpace(tagValue))
            {
                tagValue = "";
            }
            // Example: "Rock" is counted 2. Deselecting one item gives 1, and the entry stays.
            // Deselecting the next gives 0, so the entry is removed and (Rock, true) is queued so
            // CallProxy removes it from the combo box. A value that was never counted is ignored
            // on deselect.
            if (second.TryGetValue(tagValue, out int num))
            {
                if (m_ImporterParser.IsSelected)
                {
                    num++;
                }
                else
                {
                    num--;
                }
                if (num > 0)
                {
                    second[tagValue] = num;
                }
                else
                {
                    second.Remove(tagValue);
                    tag.Add((tagValue, isDefaultValue: true));
                }
            }
            else if (m_ImporterParser.IsSelected)
            {
                // The first selection of a value records 1 and queues (value, false) so it is
                // added to the combo box; an empty value is queued too, but CallProxy skips it.
                second.Add(tagValue, 1);
                tag.Add((tagValue, isDefaultValue: false));
            }
        }
    }

    private sealed class RequestParser
    {
        internal ListViewItem _TokenParser;
        internal Action<string, Dictionary<string, int>, List<(string tagValue, bool isDefaultValue)>, string> m_InvocationParser;
        internal MessagePrinterTemplate m_WatcherParser;
        /// <summary>
        /// The list's element names differ from the table's, but tuple names do not affect
        /// conversion, so lst is the same list object the table holds.
        /// </summary>
        internal void ListProxy(KeyValuePair<string, (Dictionary<string, int> tagValues, List<(string tagValue, bool isDefaultValue)> additTagValueInfos)> task)
        {
            string s = task.Key;
            (Dictionary<string, int> value2, List<(string itemText, bool isRevert)> lst) = task.Value;
            string text = m_WatcherParser.m_ExpressionParser.SetupTemplate(_TokenParser, s);
            m_InvocationParser(s, value2, lst, text);
        }
    }

    private sealed class TestsIdentifierFilter
    {
        internal ContextIdentifierFilter m_ProccesorParser;
        internal string resolverParser;
        /// <summary>
        /// MoveProxy and ReflectProxy detach and reattach the same handler. Removing a handler that
        /// is not attached does nothing, while attaching it twice would make it fire twice, so the
        /// two calls must alternate.
        /// </summary>
        internal void MoveProxy(KeyValuePair<string, (Label label, EventHandler handler)> entry)
        {
            m_ProccesorParser.PublishError()[entry.Key].TextChanged -= entry.Value.handler;
        }
        internal void CalcProxy(KeyValuePair<string, ComboBox> param)
        {
            string key = param.Key;
            ComboBox value = param.Value;
            (Dictionary<string, int> tagValues, List<(string tagValue, bool isDefaultValue)> additTagValueInfos) tagValues2 = m_ProccesorParser.AssetError()[key];
            Dictionary<string, int> item = tagValues2.tagValues;
            List<(string tagValue, bool isDefaultValue)> item2 = tagValues2.additTagValueInfos;
            m_ProccesorParser.IncludeTemplate(value);
            value.Text = "";
            item.Clear();
            item2.Clear();
        }
        internal void ReflectProxy(KeyValuePair<string, (Label label, EventHandler handler)> entry)
        {
            m_ProccesorParser.PublishError()[entry.Key].TextChanged += entry.Value.handler;
        }
    }

    private sealed class DatabaseParser
    {
        internal ListViewItem _AlgoParser;
        internal TestsIdentifierFilter _ReaderParser;
        /// <summary>
        /// Counts one item's value for this tag, with no decrement path. Only a value's first
        /// occurrence queues it for adding to the combo box; later ones just raise the count. For
        /// example, three items with "A" give {A: 3} and a single (A, false).
        /// </summary>
        internal void StopProxy(KeyValuePair<string, (Dictionary<string, int> tagValues, List<(string tagValue, bool isDefaultValue)> additTagValueInfos)> key)
        {
            string s = key.Key;
            (Dictionary<string, int> value, List<(string tagValue, bool isDefaultValue)> additTagValueInfos) = key.Value;
            string text = _ReaderParser.m_ProccesorParser.SetupTemplate(_AlgoParser, s);
            if (value.TryGetValue(text, out int num))
            {
                num++;
                value[text] = num;
            }
            else
            {
                value.Add(text, 1);
                additTagValueInfos.Add((text, isDefaultValue: false));
            }
        }
    }

    private sealed class TagMockStrategy
    {
        internal string _InstanceParser;
        internal bool IncludeProxy(RuleWrapper.ColumnHeaderInfo info)
        {
            // This is an exact, case-sensitive match on the column name.
            return info.Name == _InstanceParser;
        }
    }

    private sealed class SchemaSetterListener
    {
        internal ListViewItem interpreterParser;
        internal TestsIdentifierFilter _ClassParser;
        internal bool WriteProxy(int columnIndex)
        {
            // This is a case-insensitive substring test. An empty resolverParser matches every row
            // because IndexOf returns 0 for it, and a null one throws.
            return interpreterParser.SubItems[columnIndex].Text.IndexOf(_ClassParser.resolverParser, StringComparison.OrdinalIgnoreCase) >= 0;
        }
        /// <summary>
        /// Uses the same first-occurrence counting as StopProxy, for the item held here.
        /// </summary>
        internal void ConcatProxy(KeyValuePair<string, (Dictionary<string, int> tagValues, List<(string tagValue, bool isDefaultValue)> additTagValueInfos)> value)
        {
            string s = value.Key;
            (Dictionary<string, int> value2, List<(string tagValue, bool isDefaultValue)> additTagValueInfos) = value.Value;
            string text = _ClassParser.m_ProccesorParser.SetupTemplate(interpreterParser, s);
            if (value2.TryGetValue(text, out int num))
            {
                num++;
                value2[text] = num;
            }
            else
            {
                value2.Add(text, 1);
                additTagValueInfos.Add((text, isDefaultValue: false));
            }
        }
    }

    private sealed class InstancePredicateProducer
    {
        internal ContextIdentifierFilter _ParameterParser;
        internal StructCustomer m_ItemParser;
        /// <summary>
        /// Fills a combo box from a single StructCustomer, discarding pending changes but leaving
        /// the counts untouched.
        /// </summary>
        internal void CheckProxy(KeyValuePair<string, ComboBox> setup)
        {
            string key = setup.Key;
            ComboBox value = setup.Value;
            var (_, item) = _ParameterParser.AssetError()[key];
            _ParameterParser.IncludeTemplate(value);
            value.Text = m_ItemParser.DefineIdentifier(setup.Key);
            // A non-blank value becomes a choice in the list; whitespace-only text is shown but
            // not added.
            if (!string.IsNullOrWhiteSpace(value.Text))
            {
                value.Items.Add(value.Text);
            }
            else if (value.Text == "")
            {
                // Setting a different text and then setting it back makes two real changes, so
                // handlers that react to a text change run even when the box was already empty.
                value.Text = "x";
                value.Text = "";
            }
            item.Clear();
        }
        /// <summary>
        /// Runs after counting. For most tags, the queued adds and removes update the item list
        /// first. Then a single distinct value is shown as is, while zero or several values show
        /// "&lt;keep&gt;". For example, {A: 2} shows "A", and {A: 1, B: 1} shows "&lt;keep&gt;".
        /// </summary>
        internal void CompareProxy(KeyValuePair<string, ComboBox> entry)
        {
            AccountCustomerContainer temp = new AccountCustomerContainer { _EventParser = entry.Value };
            string key = entry.Key;
            (Dictionary<string, int> dic, List<(string tagValue, bool isDefaultValue)> lst) = _ParameterParser.AssetError()[key];
            if (key != "lyrics")
            {
                lst.ForEach(temp.CallProxy);
                lst.Clear();
                if (dic.Count == 1)
                {
                    temp._EventParser.Text = dic.First().Key;
                }
                else if (temp._EventParser.Text != "<keep>")
                {
                    temp._EventParser.Text = "<keep>";
                }
            }
            else
            {
                // Lyrics get no item list: pending changes are dropped, and only a single empty
                // value clears the text. Any non-empty value, even a single one, shows "<keep>".
                lst.Clear();
                _ParameterParser.IncludeTemplate(temp._EventParser);
                if (dic.Count == 1 && dic.First().Key == "")
                {
                    if (!(temp._EventParser.Text != ""))
                    {
                        return;
                    }
                    temp._EventParser.Text = "";
                }
                else if (temp._EventParser.Text != "<keep>")
                {
                    temp._EventParser.Text = "<keep>";
                }
            }
        }
        /// <summary>
        /// Works like CalcProxy but keeps the counts, clearing only the text and the pending list.
        /// </summary>
        internal void ChangeProxy(KeyValuePair<string, ComboBox> first)
        {
            string key = first.Key;
            ComboBox value = first.Value;
            List<(string tagValue, bool isDefaultValue)> additTagValueInfos = _ParameterParser.AssetError()[key].additTagValueInfos;
            _ParameterParser.IncludeTemplate(value);
            value.Text = "";
            additTagValueInfos.Clear();
        }
    }

    private sealed class AccountCustomerContainer
    {
        internal ComboBox _EventParser;
        internal void CallProxy((string tagValue, bool isDefaultValue) init)
        {
            (string text, var item) = init;
            // Empty or null values never enter the list. True removes the first matching item,
            // false adds one, and Add does not check for duplicates.
            if (!string.IsNullOrEmpty(text))
            {
                if (item)
                {
                    _EventParser.Items.Remove(text);
                }
                else
                {
                    _EventParser.Items.Add(text);
                }
            }
        }
    }

    private sealed class RegParser
    {
        internal CancellationTokenSource _WriterParser;
        internal ConnectionServiceID m_CreatorParser;
        internal DatabasePredicateProducer _DicParser;
        /// <summary>
        /// Registered with the progress form, this cancels the background lookup's token and resets
        /// the form.
        /// </summary>
        internal void DisableProxy()
        {
            _WriterParser.Cancel();
            m_CreatorParser.ResetParser();
        }
        internal string ForgotProxy()
        {
            var latestStrategy = _DicParser.RegisterValue().Invoke(_WriterParser);
            // Either a null result or a null NewValue gives an empty string, so callers always get
            // text.
            return latestStrategy?.NewValue() ?? "";
        }
    }

    /// <summary>
    /// The combo box is fetched before the await. After the await, which resumes on the captured
    /// context, the box receives the result even when it is empty, replacing whatever it held.
    /// </summary>
    private async void ConvertProxy(ConnectionServiceID form, DatabasePredicateProducer lyricInfo)
    {
        RegParser holder = new() { m_CreatorParser = form, _DicParser = lyricInfo, _WriterParser = new CancellationTokenSource() };
        holder.m_CreatorParser.CalcParser(holder.DisableProxy);
        ComboBox target = m_DicProduct;
        var asyncMainProcessing = Task.Run(holder.ForgotProxy, holder._WriterParser.Token);

        target.Text = await asyncMainProcessing;
        holder.m_CreatorParser.ResetParser();
    }

    private sealed class ContainerServiceID
    {
        internal ListViewItem m_ParamParser;
        internal ContextIdentifierFilter m_HelperParser;
        internal void PostProxy(KeyValuePair<string, (Dictionary<string, int> tagValues, List<(string tagValue, bool isDefaultValue)> additTagValueInfos)> first)
        {
            string s = first.Key;
            (Dictionary<string, int> value, List<(string tagValue, bool isDefaultValue)> additTagValueInfos) = first.Value;
            // Uses the same first-occurrence counting as StopProxy, for the item held here.
            string text = m_HelperParser.SetupTemplate(m_ParamParser, s);
            if (value.TryGetValue(text, out int num))
            {
                num++;
                value[text] = num;
            }
            else
            {
                value.Add(text, 1);
                additTagValueInfos.Add((text, isDefaultValue: false));
            }
        }
    }

    private sealed class ParserTemplateConnector
    {
        internal string rulesParser;
        internal ContextIdentifierFilter _FieldParser;
    }

    private sealed class PageSetterListener
    {
        internal StructCustomer.ExpressionServiceID _AdapterParser;
        internal ParserTemplateConnector _AccountParser;
        internal void LoginProxy(object sender, EventArgs e)
        {
            // Keeps the stored identifier and the text box holding the same string.
            _AdapterParser._RepositoryIdentifier = _AccountParser.rulesParser;
            _AccountParser._FieldParser.m_RegistryProduct.Text = _AccountParser.rulesParser;
        }
    }

    private sealed class ExceptionParser
    {
        internal CancellationTokenSource _RegistryParser;
        internal ConnectionServiceID decoratorParser;
        internal InitializerOrderWatcher m_RecordParser;
        internal void ResolveProxy()
        {
            _RegistryParser.Cancel();
            decoratorParser.ResetParser();
        }
        internal string FillProxy()
        {
            return Repository.ListConfiguration(m_RecordParser, _RegistryParser);
        }
    }

    private async void NotifyProxy(ConnectionServiceID form, InitializerOrderWatcher cti)
    {
        ExceptionParser holder = new() { decoratorParser = form, m_RecordParser = cti, _RegistryParser = new CancellationTokenSource() };
        holder.decoratorParser.CalcParser(holder.ResolveProxy);
        var asyncMainProcessing = Task.Run(holder.FillProxy, holder._RegistryParser.Token);

        string usFileListmirrorMsg = await asyncMainProcessing;
        // Unlike ConvertProxy, a blank or null result leaves the current text in place.
        if (!string.IsNullOrWhiteSpace(usFileListmirrorMsg))
        {
            m_DatabaseProduct.Text = usFileListmirrorMsg;
        }

        holder.decoratorParser.ResetParser();
    }

    private sealed class QueueTemplateDic
    {
        internal long m_ExporterParser;
    }

  

    private sealed class CodeParser
    {
        internal StructCustomer.ExpressionServiceID _ServerParser;
        internal QueueTemplateDic _ProducerParser;
    }

    private sealed partial class BridgeParser
    {
        internal Image _InterceptorParser;
        internal Func<long, bool> m_ContextParser;
        internal Func<int, long, bool> collectionParser;
        internal Func<bool> m_SingletonParser;
        internal Func<bool>[] _TestsParser;
        internal CodeParser _MerchantParser;
        /// <summary>
        /// On success, writes the bytes, the image/jpeg type and the current image size together.
        /// On a null result, nothing is written and the method returns false.
        /// </summary>
        internal bool ExcludeProxy(long quality)
        {
            byte[] array = ErrorService.DefinePredicate(_InterceptorParser, quality, InterpolationMode.HighQualityBicubic);
            if (array != null)
            {
                _MerchantParser._ServerParser.m_AnnotationIdentifier = array;
                _MerchantParser._ServerParser.m_TagIdentifier = "image/jpeg";
                _MerchantParser._ServerParser.m_DispatcherIdentifier = _InterceptorParser.Width;
                _MerchantParser._ServerParser.m_WrapperIdentifier = _InterceptorParser.Height;
                return true;
            }
            return false;
        }
        internal bool SetupProxy()
        {
            // The old image is disposed only once a replacement exists; on null, the old image is
            // kept and false is returned. The new image is then passed to m_ContextParser at
            // quality 85.
            Bitmap bitmap = ErrorService.GetPredicate(_InterceptorParser, 0.75f, InterpolationMode.HighQualityBicubic);
            if (bitmap != null)
            {
                _InterceptorParser.Dispose();
                _InterceptorParser = bitmap;
                return m_ContextParser(85L);
            }
            return false;
        }
        internal bool DeleteProxy(int size, long quality)
        {
            // Performs the same replace-then-call step as SetupProxy, but requests a size-by-size
            // Size and passes the caller's quality.
            Bitmap bitmap = ErrorService.InstantiatePredicate(_InterceptorParser, new Size(size, size), false, InterpolationMode.HighQualityBicubic);
            if (bitmap != null)
            {
                _InterceptorParser.Dispose();
                _InterceptorParser = bitmap;
                return m_ContextParser(quality);
            }
            return false;
        }
    }
}
