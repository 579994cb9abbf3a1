/*
 * Part of a Windows Forms form that filters its list view of items by search text, shows the cover
 * pictures of the current selection and opens helper dialogs. PushDispatcher rebuilds the list
 * from CloneMerchant, whose entries pair each ListViewItem with a hidden flag. It detaches the
 * list and field event handlers while it works and reattaches them afterwards. ReflectDispatcher
 * and PostDispatcher defer FillParser through iteratorContainer, which keeps the latest flag in
 * its Tag. UpdateDispatcher picks the picture source and resets _FieldInterpreter to 0, and
 * RemoveDispatcher, ManageDispatcher and CountDispatcher page through that source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace MusicTagWinApp.Structs
{
    using MusicTag.Annotations;
    using Configurations;
    using MusicTag.Consumers;
    using MusicTag.Factories;
    using MusicTag.Filter;
    using MusicTag.Pages;
    using MusicTag.Producers;

    partial class ComposerProductStruct : Form
    {
        /// <summary>
        /// Event handler that reapplies the filter with outputfirst false and isreg true, so the
        /// list view is rebuilt inside BeginUpdate and EndUpdate.
        /// </summary>
        void FlushDispatcher(object setup, EventArgs counter)
        {
            PushDispatcher(false, true);
        }

        /// <summary>
        /// outputfirst decides the early exits: when true, an empty filter does nothing; when
        /// false, a filter equal to RateMerchant() does nothing. isreg wraps the rebuild in update
        /// suspension with the sorter removed.
        /// </summary>
        void PushDispatcher(bool outputfirst, bool isreg)
        {
            var req = new ClientIdentifier();

            req.serializerIdentifier = this;
            ConnectProducer(decoratorAdapter);
            req.m_PredicateIdentifier = m_AdvisorAdapter.Text.Trim();

            // Returns before any control is touched, so nothing needs restoring on these paths.
            if (outputfirst && !req.m_PredicateIdentifier.Any())
                return;
            else if (!outputfirst && req.m_PredicateIdentifier == RateMerchant())
                return;

            // Field boxes are switched to Simple for the rebuild and switched back to DropDown as
            // the last step.
            PageSystemConsumer.InsertResolver(CustomizeMerchant().Values, ident => ident.DropDownStyle = ComboBoxStyle.Simple);
            IComparer sorter = null;

            if (isreg)
            {
                queueContainer.BeginUpdate();

                // The sorter is kept and cleared so that adding items does not re-sort the list
                // view, and it is put back after EndUpdate.
                sorter = queueContainer.ListViewItemSorter;
                queueContainer.ListViewItemSorter = null;
            }
            // Handlers are detached so that selection and text changes made during the rebuild do
            // not fire once per item. They are reattached after ViewMerchant.
            queueContainer.ItemSelectionChanged -= SelectDispatcher;
            foreach (var listener in CalcMerchant)
                CustomizeMerchant()[listener.Key].TextChanged -= listener.Value.Item2;
            PageSystemConsumer.InsertResolver(CustomizeMerchant(), req.ResetSpecification);

            // An empty filter shows everything: items flagged hidden (Item2 true) are appended and
            // their flags cleared.
            if (!req.m_PredicateIdentifier.Any())
            {
                queueContainer.Items.AddRange(CloneMerchant.Where(item => item.Item2).Select(item => item.Item1).ToArray());
                for (int index = 0; index < CloneMerchant.Count; index++)
                {
                    var condition = new AuthenticationListListener { _RoleIdentifier = req };
                    var clause = CloneMerchant[index];
                    condition.m_InitializerIdentifier = clause.Item1;
                    if (clause.Item2)
                        CloneMerchant[index] = (condition.m_InitializerIdentifier, false);
                    else
                        if (condition.m_InitializerIdentifier.Selected)
                        PageSystemConsumer.InsertResolver(CheckMerchant(), condition.ValidateSpecification);
                }
            }
            else
            {
                string[] queue;
                // A Tag of "any" searches every field returned by InvokeMerchant. Any other Tag is
                // taken as the single field name to search.
                switch (globalAdapter.Tag as string)
                {
                    case "any":
                        queue = InvokeMerchant();
                        break;
                    default:
                        queue = new[] { globalAdapter.Tag as string };
                        break;
                }
                // Maps field names to their positions in CalcMerchant's keys, with -1 for a name
                // that is not a key. The query is lazy and is evaluated again on every Any call
                // below.
                IEnumerable<int> targets = queue.Select(router => CalcMerchant.Keys.ToList().IndexOf(router));

                #region 搜索
                for (int id = 0; id < EnableProducer(CloneMerchant); id++)
                {
                    var inRangeChecker = new StrategyIdentifier { requestIdentifier = req };
                    (ListViewItem item, bool qm) = CloneMerchant[id];
                    inRangeChecker.m_HelperIdentifier = item;
                    // An entry is shown if any targeted field passes ListSpecification, and it is
                    // hidden otherwise.
                    if (targets.Any(inRangeChecker.ListSpecification))
                    {
                        if (qm)
                            CloneMerchant[id] = (inRangeChecker.m_HelperIdentifier, false);

                        if (QueryProducer(inRangeChecker.m_HelperIdentifier))
                            PageSystemConsumer.InsertResolver(CheckMerchant(), inRangeChecker.RunSpecification);
                    }
                    else
                    {
                        // Hidden entries are also deselected, so the selection only ever covers
                        // items that remain in the list.
                        if (!qm)
                            CloneMerchant[id] = (inRangeChecker.m_HelperIdentifier, true);
                        if (inRangeChecker.m_HelperIdentifier.Selected)
                            inRangeChecker.m_HelperIdentifier.Selected = false;
                    }
                }
                // The list is rebuilt from scratch in CloneMerchant order, keeping only entries
                // whose hidden flag is false.
                queueContainer.Items.Clear();
                queueContainer.Items.AddRange(CloneMerchant.Where(entry => !entry.Item2).Select(entry => entry.Item1).ToArray());
                #endregion
            }

            ViewMerchant(req.m_PredicateIdentifier);

            queueContainer.ItemSelectionChanged += SelectDispatcher;
            foreach (var listener in CalcMerchant)
                RunProducer(CustomizeMerchant()[listener.Key], listener.Value.Item2);
            // Schedules a deferred FillParser(false) instead of calling it inline.
            ReflectDispatcher(false);
            // A single selection is refreshed through the normal selection handler. Zero or
            // several selected items go to ReadDispatcher.
            if (queueContainer.SelectedItems.Count == 1)
                SelectDispatcher(null, null);
            else
                ReadDispatcher();
            DestroyDispatcher();

            if (isreg)
            {
                queueContainer.EndUpdate();

                queueContainer.ListViewItemSorter = sorter;
            }

            PageSystemConsumer.InsertResolver(CustomizeMerchant().Values, ident => ident.DropDownStyle = ComboBoxStyle.DropDown);
        }

        /// <summary>
        /// Debounce: repeated calls before the tick only overwrite the flag stored in Tag, so the
        /// last caller's value wins.
        /// </summary>
        void ReflectDispatcher(bool canlast)
        {
            iteratorContainer.Tag = canlast;
            if (!iteratorContainer.Enabled)
                iteratorContainer.Start();
        }
    
        void PostDispatcher(object v, EventArgs pred)
        {
            // FillParser receives true only when Tag holds a boxed true. A null or non-bool Tag
            // counts as false.
            FillParser(iteratorContainer.Tag is bool && (bool)iteratorContainer.Tag);
            iteratorContainer.Stop();
        }
    
        /// <summary>
        /// instance is the single selected item's data, or null. The branch chosen sets which
        /// picture list InsertDispatcher returns later.
        /// </summary>
        void UpdateDispatcher(StubResolver instance)
        {
            var account = new AccountDatabaseItem { m_ProcessIdentifier = this, _PrototypeIdentifier = instance };
            _TaskInterpreter = null;
            m_WorkerInterpreter = false;

            // Valid single item: its pictures become the source and LoginSpecification is applied
            // to every field box.
            if (account._PrototypeIdentifier != null && account._PrototypeIdentifier.RateIdentifier())
            {
                _FacadeInterpreter = account._PrototypeIdentifier;
                PageSystemConsumer.InsertResolver(CustomizeMerchant(), account.LoginSpecification);
                _FieldInterpreter = 0;
                RemoveDispatcher();
            }
            else
            {
                _FacadeInterpreter = null;
                _FieldInterpreter = 0;

                // Several items selected: an empty picture list is created, so RemoveDispatcher
                // takes its index-out-of-range path. It shows the placeholder with "<keep>",
                // because m_WorkerInterpreter was just set to false.
                if (queueContainer.SelectedItems.Count > 1)
                {
                    PageSystemConsumer.InsertResolver(CustomizeMerchant(), account.ChangeSpecification);
                    _TaskInterpreter = new List<StubResolver.ResolverServiceMock>();

                    RemoveDispatcher();
                    return;
                }
                else
                {
                    PageSystemConsumer.InsertResolver(CustomizeMerchant(), account.ConcatSpecification);
                    CallDispatcher();
                }
            }
        }

        void CancelDispatcher(ComboBox asset)
        {
            // Once MoveProducer reports more than 2, the items are reset to just the two markers
            // "<keep>" and "<blank>".
            if (MoveProducer(asset.Items) > 2)
            {
                var objects = asset.Items;
                objects.Clear();
                objects.Add("<keep>");
                objects.Add("<blank>");
            }
        }

        void CallDispatcher()
        {
            // CenterImage marks the placeholder as already shown, so the image is only rebuilt and
            // the labels only cleared on the first call.
            if (iteratorInterpreter.SizeMode != PictureBoxSizeMode.CenterImage)
            {
                iteratorInterpreter.Image = (Image)RuleResolver.VerifyAlgo("no_cover", new Size(
                    RuleResolver.StartAlgo(96f, false), RuleResolver.StartAlgo(96f, false)));
                iteratorInterpreter.SizeMode = PictureBoxSizeMode.CenterImage;
                ResolveProducer(_InterpreterContainer, "");
                productContainer.Text = _ServiceContainer.Text = "";
                containerContainer.Visible = false;
            }
            if (tokenContainer.Text != "")
                tokenContainer.Text = "";
        }

        List<StubResolver.ResolverServiceMock> InsertDispatcher()
        {
            // With no single-item source this returns the multi-selection list, which may be null.
            // The as cast yields null if "allpicturedata" holds some other type.
            return _FacadeInterpreter == null ? _TaskInterpreter : _FacadeInterpreter["allpicturedata"] as List<StubResolver.ResolverServiceMock>;
        }

        void RemoveDispatcher()
        {
            var pictureInfo = InsertDispatcher();

            if (pictureInfo == null)
            {
                CallDispatcher();
                return;
            }

            // Navigation is shown only for two or more pictures. For example, index 0 of 3 gives
            // "1/3" with back disabled and forward enabled.
            containerContainer.Visible = pictureInfo.Count > 1;
            if (InstantiateProducer(containerContainer))
            {
                resolverContainer.Text = (_FieldInterpreter + 1) + "/" + pictureInfo.Count;
                _AdapterContainer.Enabled = _FieldInterpreter > 0;
                _ParserContainer.Enabled = _FieldInterpreter < pictureInfo.Count - 1;
            }

            // An index outside the list (for example, any index into an empty list) falls through
            // to the placeholder branches.
            if (_FieldInterpreter >= 0 && _FieldInterpreter < pictureInfo.Count)
            {
                var image = pictureInfo[_FieldInterpreter];
                var bitmap = (Image)FlushProducer(image);
                // If the picture cannot be turned into an Image, nothing is updated and the
                // previous display stays.
                if (bitmap != null)
                {
                    iteratorInterpreter.Image = bitmap;
                    iteratorInterpreter.SizeMode = PictureBoxSizeMode.Zoom;
                    tokenContainer.Text = image.expressionParams;
                    _ServiceContainer.Text = FillProducer(bitmap) + "x" + WriteProducer(bitmap);
                    productContainer.Text = RuleResolver.PrintParams(image.m_IndexerParams.Length);
                    _InterpreterContainer.Text = image.m_AnnotationParams;
                }
            }
            else if (_TaskInterpreter != null)
            {
                CallDispatcher();

                var max = MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits;
                // The caption shows "maxxmax" from the PictureResolutionLimits setting when
                // m_WorkerInterpreter is set, and "<keep>" otherwise.
                tokenContainer.Text = m_WorkerInterpreter ? $"{max}x{max}" : "<keep>";
            }
            else
                CallDispatcher();
        }

        /// <summary>
        /// Previous picture. The index never goes below 0.
        /// </summary>
        void ManageDispatcher(object config, EventArgs ord)
        {
            if (_FieldInterpreter > 0)
            {
                _FieldInterpreter--;
                RemoveDispatcher();
            }
        }

        void CountDispatcher(object i, EventArgs map)
        {
            List<StubResolver.ResolverServiceMock> pictureInfo = null;
            if (_FacadeInterpreter != null || _TaskInterpreter != null)
            {
                pictureInfo = InsertDispatcher();
            }

            // Next picture, stopping at Count - 1. With 3 pictures, index 2 does not advance.
            if (pictureInfo != null && _FieldInterpreter < pictureInfo.Count - 1)
            {
                _FieldInterpreter++;
                RemoveDispatcher();
            }
        }

        /// <summary>
        /// Handlers passing .NET culture names to LoginParser.
        /// </summary>
        void PrepareDispatcher(object ident, EventArgs token) { LoginParser("en"); }

        void MoveDispatcher(object info, EventArgs reg) { LoginParser("zh-CHS"); }

        void CollectDispatcher(object i, EventArgs cont) { LoginParser("zh-CHT"); }

        IteratorAlgoFactory AssetDispatcher()
        {
            // Snapshot of the current item and its title, artist, album and comment fields. Only
            // the artist field is read through ManageProducer instead of Text.
            return new IteratorAlgoFactory(_FacadeInterpreter, CustomizeMerchant()["title"].Text, (string)ManageProducer(CustomizeMerchant()["artist"]), CustomizeMerchant()["album"].Text, CustomizeMerchant()["comment"].Text);
        }

        void MapDispatcher(object spec, EventArgs pred)
        {
            // The dialog needs a single valid item, so the handler does nothing without one.
            if (_FacadeInterpreter == null)
                return;

            var dialog = new TokenInterpreter();
            dialog.ReadParser(AssetDispatcher());
            dialog.ReflectParser(m_MockInterpreter.Text);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                m_MockInterpreter.Text = dialog.FlushParser();
                // The OK result may also trigger m_ConsumerInterpreter's click handler.
                if (dialog.UpdateParser())
                    m_ConsumerInterpreter.PerformClick();
            }
        }

        void SetDispatcher(MusicTagWinApp.Web.SOURCE? ident)
        {
            MessageParserFilter dialog = new MessageParserFilter();
            dialog.CompareParser(AssetDispatcher());
            dialog.SearchParser(ident);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                var queue = dialog.CalculateParser();
                // A null SetOrder result means the dialog's result is written straight into
                // m_MockInterpreter. Otherwise a task is configured through SetupDispatcher before
                // CountIdentifier is called.
                if (queue.SetOrder() == null)
                    m_MockInterpreter.Text = queue.DisableOrder();
                else
                {
                    var task = new TokenizerOrderProducer(DestroyList());
                    task.SetIdentifier(MusicTagWinApp.Properties.Resources.ResolveAdvisor());
                    SetupDispatcher(queue, task);
                    task.CountIdentifier();
                }
            }
        }
    }
}
