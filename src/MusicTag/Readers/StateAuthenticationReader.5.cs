/*
 * Event handlers and helpers for a form that filters a list view by typed text, previews the
 * pictures of the current selection, and opens tag-related dialogs. DisableRequest rebuilds the
 * list from StartInitializer, a list of (item, hidden) pairs, with the list's events and combo box
 * redraws suspended until it finishes. CalcRequest picks the picture source from a consumer or the
 * selection state. PublishRequest shows the picture at index _RecordDefinition, and the previous
 * and next handlers step that index. Timers delay work: expressionTokenizer is restarted on each
 * ListRequest call, and serverGetter carries a bool in its Tag from PostRequest to PushRequest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Web;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Consumers;
using System.Drawing;
using MusicTag.Composer;
using MusicTag.Strategies;
using MusicTag.Bridges;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Clears the picture state through CalcRequest(null), calls RateItem, then stops
        /// _ContainerGetter so this handler runs once per start.
        /// </summary>
        private void SortRequest(object info, EventArgs second) {
            CalcRequest(null);
            RateItem();
            _ContainerGetter.Stop();
        }

        /// <summary>
        /// When the timer is already running, stopping it first makes Start begin a fresh interval,
        /// so repeated calls keep pushing the tick back.
        /// </summary>
        private void ListRequest() {
            if (expressionTokenizer.Enabled) {
                expressionTokenizer.Stop();
            }
            expressionTokenizer.Start();
        }

        /// <summary>
        /// With isident true the call returns early on empty trimmed text; with it false the call
        /// returns when the text equals RateInitializer(). When evaluatevis is true, list drawing
        /// is suspended and the sorter is detached for the rebuild.
        /// </summary>
        private void DisableRequest(bool isident, bool evaluatevis) {
            var rules = new ResolverRules();
            rules.infoRules = this;
            expressionTokenizer.Stop();
            rules.setterRules = _AlgoTokenizer.Text.Trim();
            if (isident) {
                if (!rules.setterRules.Any()) {
                    return;
                }
            }
            else if (rules.setterRules == RateInitializer()) {
                return;
            }
            // Both early returns happen before this BeginUpdate, so every combo box BeginUpdate
            // here is matched by the EndUpdate at the end.
            ProccesorAlgoBridge.QueryFactory<ComboBox>(CalculateInitializer().Values, cb => cb.BeginUpdate());
            IComparer origComparer = null;
            if (evaluatevis) {
                _FacadeGetter.BeginUpdate();
                // The sorter is saved and cleared so inserting items does not re-sort each time;
                // it is restored after EndUpdate.
                origComparer = LogoutMap(_FacadeGetter);
                _FacadeGetter.ListViewItemSorter = null;
            }
            // Selection and TextChanged handlers are detached so the rebuild does not fire them;
            // they are reattached in the same order after the rebuild.
            _FacadeGetter.ItemSelectionChanged -= ValidateRequest;
            foreach (var lyricModEntry in LogoutInitializer) {
                CalculateInitializer()[lyricModEntry.Key].TextChanged -= lyricModEntry.Value.Item2;
            }
            ProccesorAlgoBridge.QueryFactory<KeyValuePair<string, ComboBox>>(CalculateInitializer(), rules.MapEvent);
            if (rules.setterRules.Any()) {
                string[] filters;
                // A tag of "any" matches against every column DeleteInitializer returns; any other
                // tag names a single column.
                if (authenticationTokenizer.Tag as string == "any") {
                    filters = DeleteInitializer();
                }
                else {
                    filters = new[] { authenticationTokenizer.Tag as string };
                }
                // The query is lazy, so the column indices are computed again on each Any call in
                // the loop below.
                var indicesToSelect = filters.Select(ft => {
                    var columnFilter = new ClientRules();
                    columnFilter.exporterRules = ft;
                    return NewInitializer().FindIndex(columnFilter.InvokeEvent);
                });
                // Matching entries are marked visible. Entries that do not match are marked hidden
                // and deselected, so hidden rows never stay selected.
                for (int r = 0; r < StartInitializer.Count; r++) {
                    var match = new TestsItemComp();
                    match._DatabaseRules = rules;
                    var entry = StartInitializer[r];
                    match._AccountRules = entry.Item1;
                    bool hidden = entry.Item2;
                    if (indicesToSelect.Any(match.CustomizeEvent)) {
                        if (hidden) {
                            StartInitializer[r] = (match._AccountRules, false);
                        }
                        if (match._AccountRules.Selected) {
                            ProccesorAlgoBridge.QueryFactory<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(InstantiateInitializer(), match.ChangeEvent);
                        }
                    }
                    else {
                        if (!hidden) {
                            StartInitializer[r] = (match._AccountRules, true);
                        }
                        if (match._AccountRules.Selected) {
                            match._AccountRules.Selected = false;
                        }
                    }
                }
                // The list is refilled with the entries whose hidden flag is now false, in
                // StartInitializer order.
                _FacadeGetter.Items.Clear();
                AssetMap(_FacadeGetter.Items, StartInitializer.Where(l => !l.Item2).Select(l => l.Item1).ToArray());
            }
            else {
                // With empty text, hidden items are appended back and their flags cleared. For
                // example, with A visible and selected and B hidden, B is re-added and A gets
                // CancelEvent.
                _FacadeGetter.Items.AddRange(StartInitializer.Where(l => l.Item2).Select(l => l.Item1).ToArray());
                for (int f = 0; f < StartInitializer.Count; f++) {
                    var restore = new ResolverDefinitionAttribute();
                    restore.refRules = rules;
                    var entry = StartInitializer[f];
                    restore.adapterRules = entry.Item1;
                    if (entry.Item2) {
                        StartInitializer[f] = (restore.adapterRules, false);
                    }
                    else if (restore.adapterRules.Selected) {
                        ProccesorAlgoBridge.QueryFactory<KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)>>(InstantiateInitializer(), restore.CancelEvent);
                    }
                }
            }
            ManageInitializer(rules.setterRules);
            _FacadeGetter.ItemSelectionChanged += ValidateRequest;
            foreach (var lyricModEntry in LogoutInitializer) {
                CalculateInitializer()[lyricModEntry.Key].TextChanged += lyricModEntry.Value.Item2;
            }
            // Schedules the deferred serverGetter work with a false flag.
            PostRequest(false);
            // A single selected item is refreshed through ValidateRequest; zero or several go to
            // PrintRequest.
            if (_FacadeGetter.SelectedItems.Count == 1) {
                ValidateRequest(null, null);
            }
            else {
                PrintRequest();
            }
            AwakeRequest();
            if (evaluatevis) {
                _FacadeGetter.EndUpdate();
                _FacadeGetter.ListViewItemSorter = origComparer;
            }
            ProccesorAlgoBridge.QueryFactory<ComboBox>(CalculateInitializer().Values, cb => cb.EndUpdate());
        }

        private void ExcludeRequest(object first, EventArgs selection) {
            DisableRequest(false, true);
        }

        /// <summary>
        /// Start is called only when the timer is idle, so calls made before the tick merge into
        /// one run, and the flag from the last call is the one used.
        /// </summary>
        private void PostRequest(bool isparam) {
            serverGetter.Tag = isparam;
            if (!serverGetter.Enabled) {
                serverGetter.Start();
            }
        }

        private void PushRequest(object value, EventArgs cust) {
            // A Tag that is null or not a bool counts as false; stopping the timer gives one run
            // per PostRequest.
            ForgotItem(serverGetter.Tag is bool flag && flag);
            serverGetter.Stop();
        }

        /// <summary>
        /// There are three outcomes. A consumer whose FillRules returns true becomes the picture
        /// source. A multi-selection gets an empty issuerDefinition. Anything else clears the
        /// preview. Each outcome resets the index to 0.
        /// </summary>
        private void CalcRequest(SchemaPrinterConsumer v) {
            var selection = new ParamsRules();
            selection.m_DescriptorRules = this;
            selection.proccesorRules = v;
            issuerDefinition = null;
            schemaDefinition = false;
            if (selection.proccesorRules != null && selection.proccesorRules.FillRules()) {
                _ClassDefinition = selection.proccesorRules;
                ProccesorAlgoBridge.QueryFactory<KeyValuePair<string, ComboBox>>(CalculateInitializer(), selection.UpdateEvent);
                _RecordDefinition = 0;
                PublishRequest();
                return;
            }
            _ClassDefinition = null;
            _RecordDefinition = 0;
            if (_FacadeGetter.SelectedItems.Count > 1) {
                ProccesorAlgoBridge.QueryFactory<KeyValuePair<string, ComboBox>>(CalculateInitializer(), selection.AssetEvent);
                // A non-null but empty list marks a multi-selection. PublishRequest then finds
                // index 0 out of range and shows the limit or "<keep>" text.
                issuerDefinition = new List<SchemaPrinterConsumer.RequestGetterID>();
                PublishRequest();
                return;
            }
            ProccesorAlgoBridge.QueryFactory<KeyValuePair<string, ComboBox>>(CalculateInitializer(), selection.InsertEvent);
            FlushRequest();
        }

        private void ResolveRequest(ComboBox param) {
            // The combo box is cut back to the two placeholder entries only when it holds more
            // than two items.
            if (param.Items.Count > 2) {
                var items = param.Items;
                items.Clear();
                items.Add("<keep>");
                items.Add("<blank>");
            }
        }

        private void FlushRequest() {
            // The placeholder image and cleared labels are set only when the box is not already in
            // CenterImage mode, which avoids reloading them. The text below is cleared on its own.
            if (m_ServerDefinition.SizeMode != PictureBoxSizeMode.CenterImage) {
                ConcatMap(m_ServerDefinition, ChangeMap("no_cover", new Size(ValueItemComp.ConcatAuthentication(96f, false), ValueItemComp.ConcatAuthentication(96f, false))));
                InstantiateMap(m_ServerDefinition, PictureBoxSizeMode.CenterImage);
                helperDefinition.Text = m_MapperDefinition.Text = _TaskDefinition.Text = "";
                consumerDefinition.Visible = false;
            }
            if (m_WatcherDefinition.Text != "") {
                m_WatcherDefinition.Text = "";
            }
        }

        private List<SchemaPrinterConsumer.RequestGetterID> QueryRequest() {
            // Returns the bound consumer's "allpicturedata" entry, or the multi-selection list
            // when no consumer is bound. The as cast gives null for any other type.
            if (_ClassDefinition == null) {
                return issuerDefinition;
            }
            return _ClassDefinition["allpicturedata"] as List<SchemaPrinterConsumer.RequestGetterID>;
        }

        private void PublishRequest() {
            var pictures = QueryRequest();
            if (pictures == null) {
                FlushRequest();
                return;
            }
            // The counter and buttons show only for two or more pictures. For index 1 of 3, the
            // counter reads "2/3" and both buttons are enabled.
            consumerDefinition.Visible = pictures.Count > 1;
            if (consumerDefinition.Visible) {
                m_ProcDefinition.Text = (_RecordDefinition + 1) + "/" + pictures.Count;
                m_StatusDefinition.Enabled = _RecordDefinition > 0;
                _ValGetter.Enabled = _RecordDefinition < pictures.Count - 1;
            }
            // For an out-of-range index during a multi-selection, the text is "<keep>" or, when
            // schemaDefinition is set, the limit squared as text. For example, a limit of 500
            // gives "500x500".
            if (_RecordDefinition < 0 || _RecordDefinition >= pictures.Count) {
                if (issuerDefinition != null) {
                    FlushRequest();
                    int limit = Settings.Default.PictureResolutionLimits;
                    m_WatcherDefinition.Text = schemaDefinition ? string.Format("{0}x{1}", limit, limit) : "<keep>";
                    return;
                }
                FlushRequest();
                return;
            }
            var picture = pictures[_RecordDefinition];
            Image image = SchemaPrinterConsumer.RevertRules(picture);
            // When the image cannot be produced, whatever was shown before is left on screen.
            if (image == null) {
                return;
            }
            ConcatMap(m_ServerDefinition, image);
            m_ServerDefinition.SizeMode = PictureBoxSizeMode.Zoom;
            OrderMap(m_WatcherDefinition, picture.m_WrapperAlgo);
            helperDefinition.Text = image.Width + "x" + image.Height;
            m_MapperDefinition.Text = ValueItemComp.CallAlgo(picture.propertyAlgo.Length);
            _TaskDefinition.Text = picture._ThreadAlgo;
        }

        private void CreateRequest(object asset, EventArgs col) {
            // Stepping back stops at index 0.
            if (_RecordDefinition > 0) {
                _RecordDefinition--;
                PublishRequest();
            }
        }

        private void SetupRequest(object info, EventArgs col) {
            var pictures = QueryRequest();
            // Stepping forward stops at the last picture and does nothing when there is no picture
            // list.
            if (pictures != null && _RecordDefinition < pictures.Count - 1) {
                _RecordDefinition++;
                PublishRequest();
            }
        }

        private void WriteRequest(object value, EventArgs cont) {
            // Each of these three handlers passes a fixed language code to CollectItem.
            CollectItem("en");
        }

        private void ReadRequest(object sender, EventArgs vis) {
            CollectItem("zh-CHS");
        }

        private void PrepareRequest(object ident, EventArgs token) {
            CollectItem("zh-CHT");
        }

        private AttrItem MoveRequest() {
            // The "title", "artist", "album" and "comment" keys must exist in
            // CalculateInitializer() or the indexer fails.
            return new AttrItem(_ClassDefinition, CalculateInitializer()["title"].Text, CalculateInitializer()["artist"].Text, CalculateInitializer()["album"].Text, CalculateInitializer()["comment"].Text);
        }

        private void SetRequest(object item, EventArgs attr) {
            // Does nothing without a bound consumer. After OK, the dialog's text is copied back,
            // and _SpecificationDefinition is clicked only when RateMap returns true.
            if (_ClassDefinition == null) {
                return;
            }
            var dialog = new ClientInitializerStrategy();
            dialog.PrintItem(MoveRequest());
            CreateMap(dialog, m_PolicyDefinition.Text);
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }
            m_PolicyDefinition.Text = dialog.ExcludeItem();
            if (!RateMap(dialog)) {
                return;
            }
            _SpecificationDefinition.PerformClick();
        }

        private void ViewRequest(SOURCE? config) {
            var dialog = new EventDefinition();
            dialog.CloneItem(MoveRequest());
            dialog.VisitItem(config);
            // When SetOrder() is non-null, OrderRequest runs with a freshly configured consumer
            // and CreateRules is called after it. Otherwise the ResetOrder text is written back to
            // m_PolicyDefinition.
            if (dialog.ShowDialog() == DialogResult.OK) {
                AlgoItem result = dialog.VerifyItem();
                if (result.SetOrder() != null) {
                    var consumer = new IssuerPrinterConsumer(AwakePool());
                    consumer.SetRules(Resources.SearchBridge());
                    OrderRequest(result, consumer);
                    consumer.CreateRules();
                    return;
                }
                m_PolicyDefinition.Text = result.ResetOrder();
            }
        }
    }
}
