/*
 * The form localizes its menus, labels, tooltips and list columns. It builds the file list's
 * columns, fits the side panel to its container, checks selected files for read-only state and
 * reloads the file list from directories the user picks. PopStatus settles on a language, sets the
 * thread cultures and then reads every caption from resources. Context menu captions are copied
 * from main menu items that are already set, so the order of assignments matters. GetStatus keeps
 * the last splitter distance, width, height and lyric state in fields and skips resizing when
 * nothing relevant has moved. InterruptStatus returns early if its dialog is cancelled; otherwise
 * it resets the view through ListStatus and then adds the collected files through IncludeStatus
 * with a RepositoryConsumerWriter.
 */
namespace MusicTag.Rules
{
    using MusicTag.Descriptors;
    using MusicTag.Templates;
    using MusicTagWinApp;
    using MusicTagWinApp.Resolver;
    using MusicTagWinApp.Writers;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    internal partial class WrapperAuthenticationRule : Form
    {
        /// <summary>
        /// Applies the UI language and the localized texts
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopStatus(string param = null)
        {
            Button[] buttons;

            #region UI language switch
            {
                // A non-null param is passed with the settings object to RevertSpecification and
                // then Save is called, so an explicit choice is persisted. When param is null, the
                // stored Language setting is read instead.
                if (param != null)
                {
                    RevertSpecification(MusicTagWinApp.Properties.Settings.Default, param);
                    MusicTagWinApp.Properties.Settings.Default.Save();
                }
                else
                {
                    param = ((MusicTagWinApp.Properties.Settings)RunSpecification()).Language;
                }
                // A null or empty language falls back to the installed UI culture. The string from
                // SortError is checked against three region names, so "zh-HK" becomes "zh-CHT".
                // Any other culture for which CancelError with "zh" is true becomes "zh-CHS", and
                // everything else becomes "en".
                if (string.IsNullOrEmpty(param))
                {
                    string cultureName = (string)SortError(CultureInfo.InstalledUICulture);
                    if (cultureName == "zh-TW" || cultureName == "zh-HK" || cultureName == "zh-MO")
                    {
                        param = "zh-CHT";
                    }
                    else
                    {
                        param = CancelError(CultureInfo.InstalledUICulture.Name, "zh") ? "zh-CHS" : "en";
                    }
                }
                RegisterSerializer(param);
                // All three language items are unchecked first so that exactly one ends up
                // checked. Any value other than the two Chinese codes, such as "en" or "fr",
                // checks the English item.
                _ExporterMock.Checked = false;
                helperMock.Checked = false;
                tokenMock.Checked = false;
                switch (param)
                {
                    case "zh-CHS":
                        helperMock.Checked = true;
                        break;
                    case "zh-CHT":
                        tokenMock.Checked = true;
                        break;
                    default:
                        _ExporterMock.Checked = true;
                        break;
                }
                // Both the UI culture and the formatting culture of the current thread switch
                // before any caption is read. The GetString calls below pass no culture, so they
                // resolve against the language chosen here.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(param);
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(param);

                Text = MusicTagWinApp.Properties.Resources.PublishParameter();

                m_QueueMock.Text = _PoolMock.GetString("menuStrip1.File");
                initializerItem.Text = _PoolMock.GetString("menuStrip1.ChgDirs");
                m_DefinitionItem.Text = _PoolMock.GetString("menuStrip1.ChgDirs");

                // Some captions go through ConcatError(item, text) or
                // StartSpecification(_PoolMock, key) instead of a plain Text assignment. Many keys
                // are fetched twice so that two items share one caption.
                ConcatError(m_DatabaseMock, _PoolMock.GetString("menuStrip1.AddDirs"));
                _InterpreterMock.Text = _PoolMock.GetString("menuStrip1.AddDirs");
                errorItem.Text = (string)StartSpecification(_PoolMock, "menuStrip1.ManageDirs");
                m_CandidateItem.Text = _PoolMock.GetString("menuStrip1.ManageDirs");
                itemItem.Text = _PoolMock.GetString("menuStrip1.Removetags");
                m_MethodItem.Text = _PoolMock.GetString("menuStrip1.Removetags");

                m_ProducerMock.Text = _PoolMock.GetString("menuStrip1.Readtags");
                m_ServerItem.Text = _PoolMock.GetString("menuStrip1.Rename");
                _UtilsItem.Text = _PoolMock.GetString("menuStrip1.OpenDirectory");
                _WriterMock.Text = _PoolMock.GetString("menuStrip1.Save");
                m_IdentifierMock.Text = _PoolMock.GetString("menuStrip1.Exit");
                modelMock.Text = _PoolMock.GetString("menuStrip1.Edit");

                m_ExceptionMock.Text = _PoolMock.GetString("menuStrip1.SelectAllFiles");
                _ImporterMock.Text = _PoolMock.GetString("menuStrip1.SelectAllFiles");
                _ValMock.Text = _PoolMock.GetString("menuStrip1.UnSelectAllFiles");
                watcherMock.Text = _PoolMock.GetString("menuStrip1.UnSelectAllFiles");
                _ContainerMock.Text = _PoolMock.GetString("menuStrip1.InvertSelectFiles");
                m_PolicyItem.Text = _PoolMock.GetString("menuStrip1.Undo");
                _TagItem.Text = _PoolMock.GetString("menuStrip1.Undo");

                _RulesMock.Text = (string)StartSpecification(_PoolMock, "menuStrip1.RemoveItems");
                strategyItem.Text = _PoolMock.GetString("menuStrip1.RemoveFiles");
                ConcatError(exceptionItem, _PoolMock.GetString("menuStrip1.Characterset"));
                m_ConfigurationItem.Text = _PoolMock.GetString("menuStrip1.Characterset");

                _ProcItem.Text = _PoolMock.GetString("menuStrip1.chschtToolStripMenuItem");
                rulesItem.Text = _PoolMock.GetString("menuStrip1.chschtToolStripMenuItem");
                m_WatcherItem.Text = _PoolMock.GetString("menuStrip1.chtToChsToolStripMenuItem");
                objectMethod.Text = _PoolMock.GetString("menuStrip1.chtToChsToolStripMenuItem");

                producerItem.Text = _PoolMock.GetString("menuStrip1.chsToChtToolStripMenuItem");
                ConcatError(_ConsumerMethod, _PoolMock.GetString("menuStrip1.chsToChtToolStripMenuItem"));

                _DatabaseItem.Text = _PoolMock.GetString("menuStrip1.TagsHistory");
                ConcatError(m_InterpreterItem, _PoolMock.GetString("menuStrip1.TagsHistory"));

                ConcatError(_ComposerMock, _PoolMock.GetString("menuStrip1.Tools"));

                dicMock.Text = (string)StartSpecification(_PoolMock, "menuStrip1.Options");
                m_ProcessItem.Text = (string)StartSpecification(_PoolMock, "menuStrip1.Options");

                // Main menu UI language switch
                _StructMock.Text = _PoolMock.GetString("menuStrip1.Help");
                containerItem.Text = _PoolMock.GetString("menuStrip1.MusicTagWebsite");
                ConcatError(m_RepositoryItem, _PoolMock.GetString("menuStrip1.CheckForNewVersion"));
                ConcatError(utilsMock, _PoolMock.GetString("menuStrip1.About"));

                _ProductMock.Text = _PoolMock.GetString("menuStrip1.Save");
                m_TaskMock.Text = _PoolMock.GetString("menuStrip1.Language");
                // The language items are captioned from the newly selected resources, so their own
                // names also change language.
                _ExporterMock.Text = _PoolMock.GetString("menuStrip1.English");
                helperMock.Text = _PoolMock.GetString("menuStrip1.CHS");
                tokenMock.Text = _PoolMock.GetString("menuStrip1.CHT");

                ConcatError(m_PoolItem, _PoolMock.GetString("menuStrip1.TagSources"));
                templateItem.Text = _PoolMock.GetString("menuStrip1.TagSources.Picture");
                _ReaderItem.Text = _PoolMock.GetString("menuStrip1.TagSources.PictureDefault");

                _MerchantItem.Text = (string)StartSpecification(_PoolMock, "menuStrip1.TagSources.Lyric");
                m_PageItem.Text = _PoolMock.GetString("menuStrip1.TagSources.LyricDefault");

                _ListenerItem.Text = _PoolMock.GetString("menuStrip1.TagSources.Combination");
                m_StateItem.Text = _PoolMock.GetString("menuStrip1.TagSources.CombinationDefault");
                m_ComparatorItem.Text = _PoolMock.GetString("menuStrip1.TagSources.Default");
                _PredicateItem.Text = _PoolMock.GetString("menuStrip1.TagSources.Default");
                m_MapperItem.Text = _PoolMock.GetString("menuStrip1.TagSources.Default");
                ConcatError(m_ProcMock, _PoolMock.GetString("menuStrip1.View"));
                ConcatError(objectItem, _PoolMock.GetString("menuStrip1.Refresh"));

                #region UI text
                m_AttrItem.Text = _PoolMock.GetString("menuStrip1.Refresh");
                mockItem.Text = _PoolMock.GetString("menuStrip1.Customizecolumns");

                // m_RegItem is the tooltip component; FillError is called just below with the same
                // component, a control and a text.
                advisorItem.Text = MusicTagWinApp.Properties.Resources.overwrite;
                m_RegItem.SetToolTip(advisorItem, _PoolMock.GetString("panel1.OverwritePictureAfterAdding"));

                FillError(m_RegItem, m_WrapperMock, StartSpecification(_PoolMock, "panel1.EditLyric"));
                #endregion

                // The batch captions set here are copied by the context menu items further down,
                // so they must be assigned first.
                productItem.Text = _PoolMock.GetString("menuStrip1.Batch");
                ruleItem.Text = _PoolMock.GetString("menuStrip1.Batch.Lyric");
                classItem.Text = _PoolMock.GetString("menuStrip1.Batch.ReformatTimetag");
                annotationItem.Text = _PoolMock.GetString("menuStrip1.Batch.RemoveTimetag");
                _FactoryItem.Text = _PoolMock.GetString("menuStrip1.Batch.DeleteHeadTags");
                invocationItem.Text = _PoolMock.GetString("menuStrip1.Batch.DeleteLinesOfBlankText");

                setterItem.Text = _PoolMock.GetString("menuStrip1.Batch.SaveAsLrcFile");
                m_CollectionItem.Text = _PoolMock.GetString("menuStrip1.Batch.ImportLrcFile");
                tokenizerItem.Text = _PoolMock.GetString("menuStrip1.Batch.ExtractCover");
                m_GetterItem.Text = _PoolMock.GetString("menuStrip1.Batch.AutoMatchTags");
                mockMethod.Text = _PoolMock.GetString("menuStrip1.Batch.Chscht");
                itemMethod.Text = _PoolMock.GetString("menuStrip1.Batch.TagsChtToChs");
                methodMethod.Text = _PoolMock.GetString("menuStrip1.Batch.TagsChsToCht");
                m_CodeMethod.Text = _PoolMock.GetString("menuStrip1.Batch.FilenameChsToCht");

                _StatusMethod.Text = (string)StartSpecification(_PoolMock, "menuStrip1.Batch.FilenameChtToChs");
                m_StubItem.Text = _PoolMock.GetString("menuStrip1.Batch.FilenameRel");

                ConcatError(_RefItem, _PoolMock.GetString("statusStrip2.FilterLabel"));
                // _BaseItem reuses the caption already given to m_ProducerMock above rather than
                // reading a key of its own.
                ConcatError(_BaseItem, m_ProducerMock.Text);

                // Context menu items mirror the main menu items
                m_AccountItem.Text = classItem.Text;
                // Each context item copies the caption of its main menu counterpart instead of
                // reading resources again. Moving these lines above the main menu assignments
                // would copy the old language's text.
                _AlgoItem.Text = annotationItem.Text;
                mappingItem.Text = _FactoryItem.Text;
                connectionItem.Text = invocationItem.Text;
                specificationItem.Text = m_CollectionItem.Text;
                filterItem.Text = setterItem.Text;
                _ContextItem.Text = tokenizerItem.Text;
                m_RecordItem.Text = m_GetterItem.Text;
                attrMethod.Text = mockMethod.Text;
                _SerializerMethod.Text = methodMethod.Text;
                m_DispatcherMethod.Text = itemMethod.Text;
                _AuthenticationMethod.Text = m_CodeMethod.Text;
                _ThreadMethod.Text = _StatusMethod.Text;
                m_IteratorItem.Text = m_StubItem.Text;
                ConcatError(m_RoleItem, _WriterMock.Text);
                // Images are copied together with the text so each context item shows the same
                // icon as its main menu counterpart.
                m_RoleItem.Image = _WriterMock.Image;
                m_DescriptorItem.Text = itemItem.Text;
                m_DescriptorItem.Image = (Image)CompareError(itemItem);
                m_QueueItem.Text = m_ProducerMock.Text;
                m_QueueItem.Image = m_ProducerMock.Image;
                _ComposerItem.Text = exceptionItem.Text;
                _ComposerItem.Image = exceptionItem.Image;
                configItem.Text = _DatabaseItem.Text;
                configItem.Image = _DatabaseItem.Image;
                serviceItem.Text = m_ServerItem.Text;
                serviceItem.Image = m_ServerItem.Image;
                ConcatError(_TestsItem, _RulesMock.Text);
                _TestsItem.Image = _RulesMock.Image;
                _CreatorItem.Text = (string)CollectError(strategyItem);
                InterruptSpecification(_CreatorItem, strategyItem.Image);
                m_FieldItem.Text = _UtilsItem.Text;
                m_FieldItem.Image = _UtilsItem.Image;

                // Each key of AwakeSerializer is also the resource key for its label's text. Only
                // the Label half of each value is used here.
                foreach (KeyValuePair<string, (Label, EventHandler)> pair in AwakeSerializer)
                {
                    pair.Value.Item1.Text = MusicTagWinApp.Properties.Resources.ViewParameter.GetString(pair.Key);
                }

                // Each column's Name doubles as its resource key; PrintStatus sets Name from
                // ColumnHeaderInfo.Name. If a key is missing, ResourceManager.GetString returns
                // null for that header.
                foreach (ColumnHeader column in m_ModelItem.Columns)
                {
                    column.Text = ((ResourceManager)ValidateError()).GetString(column.Name);
                }

                // Every button returned by DefineSerializer gets the same tooltip text from
                // AssetObserver, applied through FillError with the shared tooltip component.
                buttons = DefineSerializer();
                for (int i = 0; i < buttons.Length; i++)
                {
                    Button button = buttons[i];
                    FillError(m_RegItem, button, MusicTagWinApp.Properties.Resources.AssetObserver());
                }

                // Each drop-down item stores its resource key as a string in Tag. The parent item
                // below uses its own Tag in the same way.
                foreach (ToolStripItem item in _RegistryItem.DropDownItems)
                {
                    item.Text = MusicTagWinApp.Properties.Resources.ViewParameter.GetString(item.Tag as string);
                }

                _RegistryItem.Text = ((ResourceManager)ValidateError()).GetString(_RegistryItem.Tag as string);
            }
            #endregion
        }

        /// <summary>
        /// Presents columns in ListView
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintStatus()
        {
            // Columns are created in the order CalcSerializer yields their descriptions; their
            // display order is applied in a separate pass afterwards.
            ListView.ColumnHeaderCollection columns = m_ModelItem.Columns;
            ColumnHeader remappingSerializer = default;

            #region Creates Columns
            foreach (ImporterResolver.ColumnHeaderInfo remappingInfo in CalcSerializer())
            {
                ColumnHeader column = new ColumnHeader
                {
                    Name = remappingInfo.Name
                };
                // Hidden columns get width 0 instead of being left out. That way every described
                // column exists and can be found by name in the second loop and in PopStatus.
                SetupError(column, remappingInfo.isShow ? remappingInfo.width : 0);
                column.TextAlign = remappingInfo.textAlign;
                // The ColumnHeaderInfo stays in Tag so the column's description travels with the
                // header.
                column.Tag = remappingInfo;

                remappingSerializer = column;
                CallError(columns, remappingSerializer);
            }
            #endregion

            #region Column order
            // DisplayIndex is set only after all columns have been added, because an index can
            // point at a column that does not exist yet during creation. Both CalcSerializer calls
            // must yield the same names, since the name indexer finds no column for an unknown
            // name.
            foreach (ImporterResolver.ColumnHeaderInfo remappingInfo in CalcSerializer())
            {
                columns[remappingInfo.Name].DisplayIndex = remappingInfo.displayIndex;
            }
            #endregion

            // The image list uses 32-bit color, and both sides of its square size come from
            // PopPublisher(20f, false). It is then handed to RestartError together with the list
            // view.
            PopSerializer().ColorDepth = ColorDepth.Depth32Bit;
            PopSerializer().ImageSize = new Size(DispatcherStatusDescriptor.PopPublisher(20f, false), DispatcherStatusDescriptor.PopPublisher(20f, false));
            RestartError(m_ModelItem, PopSerializer());
        }

        private FormPosSizeInfo MainFormPosSizeInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => descriptorMock;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => descriptorMock = value;
        }

        private PredicateAuthentication.SortSetting SortSetting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _CustomerMock;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _CustomerMock = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private TemplateAuthentication[] MoveStatus()
        {
            // Selected rows are projected through aj.gm.hm and copied into a new array in
            // SelectedItems order. Later changes to the selection do not alter the returned array.
            return m_ModelItem.SelectedItems.Cast<ListViewItem>().Select<ListViewItem, TemplateAuthentication>(aj.gm.hm).ToArray();
        }

        /// <summary>
        /// Asserts that selected media files not marked as R/O.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool? MapStatus(TemplateAuthentication[] asset)
        {
            // Only the first file that exists and is read-only is reported; files that do not
            // exist are skipped. An empty array, or one with no read-only file, returns false
            // without asking the user.
            string setup = null;
            foreach (TemplateAuthentication visitor in asset)
            {
                FileInfo info = new FileInfo(visitor.merchantAuthentication);
                if (info.Exists && info.IsReadOnly)
                {
                    setup = visitor.merchantAuthentication;
                    break;
                }
            }

            // The user is asked once, with the offending path in the message. Yes returns true and
            // No returns false. Any other answer, such as a cancelled or closed dialog, returns
            // null, so callers see three distinct outcomes.
            if (setup != null)
            {
                string value = string.Format(MusicTagWinApp.Properties.Resources.OrderProxy(), setup);
                var reg = DispatcherStatusDescriptor.SelectAttribute(value);
                switch (reg)
                {
                    case DialogResult.Yes:
                        return true;
                    case DialogResult.No:
                        return false;
                    default:
                        return null;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompareStatus(object asset, EventArgs b)
        {
            // The work runs only while managerMock is true. BeginInvoke queues it on the form's
            // thread, so this handler returns before CalculateSerializer runs.
            if (managerMock)
            {
                BeginInvoke(new Action(CalculateSerializer));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AwakeStatus(object setup, EventArgs visitor)
        {
            // This follows the same pattern as CompareStatus but queues PrepareSerializer instead.
            if (managerMock)
            {
                BeginInvoke(new Action(PrepareSerializer));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetStatus()
        {
            // The inner width of annotationMock is its size minus its margins, its left padding
            // and the right value from MoveError. For example, 400 − 3 − 3 − 5 − 5 gives 384.
            Size value = InstantiateError(annotationMock);

            int w1 = value.Width;
            Padding tm = annotationMock.Margin;
            int w2 = w1 - tm.Left;
            tm = annotationMock.Margin;
            int w3 = w2 - tm.Right;
            tm = annotationMock.Padding;
            int w4 = w3 - tm.Left;
            tm = MoveError(annotationMock);
            int newWid = w4 - tm.Right;

            // Each stacked panel control gets the same inner width, either directly or through
            // PublishError.
            _RepositoryMock.Width = newWid;
            PublishError(m_IssuerMock, newWid);
            proxyItem.Width = newWid;
            globalItem.Width = newWid;
            _FacadeItem.Width = newWid;
            parameterItem.Width = newWid;
            PublishError(_ResolverItem, newWid);
            m_SingletonItem.Width = newWid;
            attributeItem.Width = newWid;
            PublishError(m_AuthenticationItem, newWid);
            _DispatcherItem.Width = newWid;

            // _PrinterItem fills the row beside m_SerializerItem, leaving a gap from
            // PopPublisher(5f, false). For example, 384 − 100 − 5 gives 279.
            _PrinterItem.Width = _DispatcherItem.Width - m_SerializerItem.Width - DispatcherStatusDescriptor.PopPublisher(5f, false);

            // The shared height is the sum of the two stacked controls plus a spacing value from
            // PopPublisher(6f, true).
            int panelHeight = schemaItem.Height + systemItem.Height + DispatcherStatusDescriptor.PopPublisher(6f, true);
            taskItem.Height = panelHeight;
            m_CallbackItem.Height = panelHeight;
            _PrinterItem.Height = panelHeight;

            // Integer division truncates, so a width of 279 gives halves of 139.
            int halfWidth = _PrinterItem.Width / 2;
            systemItem.Width = halfWidth;
            m_CallbackItem.Width = halfWidth;

            // The lyric width takes the same 5-unit gap off a half as the left margin given to
            // taskItem below, so the two stay within _PrinterItem's width.
            int lyricWidth = _PrinterItem.Width / 2 - DispatcherStatusDescriptor.PopPublisher(5f, false);
            helperItem.Width = lyricWidth;
            taskItem.Width = lyricWidth;

            taskItem.Margin = new Padding(DispatcherStatusDescriptor.PopPublisher(5f, false), 0, 0, 0);

            // advisorItem is centered horizontally inside m_ConfigMock through its left margin,
            // and pushed down by PopPublisher(50f, false).
            advisorItem.Margin = new Padding((m_ConfigMock.Width - advisorItem.Width) / 2, DispatcherStatusDescriptor.PopPublisher(50f, false), 0, 0);

            // newWid is the width left beside m_ConfigMock; it becomes the side of the square
            // area, and newHei is the height available for it.
            newWid = _RepositoryMock.Width - m_ConfigMock.Width;
            int newHei = annotationMock.Height;

            // hideLyric is true when the bottom edge of the lyric box, computed from its Y and
            // ReflectError, already lies below the available height.
            int lyricTbBottom = m_ClientItem.Location.Y + ReflectError(m_ClientItem);
            bool hideLyric = lyricTbBottom > newHei;

            // Growing the square by the difference from the cached width _StrategyMock moves the
            // lyric box down by that amount. For example, a bottom of 380, a growth of 30 and a
            // height of 400 would overflow.
            bool wideningLyric = lyricTbBottom + (newWid - _StrategyMock) > newHei;

            // A change counts when the splitter moved, the width shrank, or the width grew without
            // hiding or pushing out the lyric box.
            bool changed = _TestsMock != _ClassMock.SplitterDistance || newWid < _StrategyMock
                || (newWid > _StrategyMock && !hideLyric && !wideningLyric);
            // Without such a change, resizing goes ahead only when the height grew, the last
            // recorded state had the lyric hidden, and it is not hidden now. The cached fields are
            // not updated on this early return.
            if (!changed && (newHei <= creatorMock || !m_ServerMock || hideLyric))
            {
                // no change
                return;
            }

            // The square's side is capped at PopPublisher(500f, false).
            if (newWid > DispatcherStatusDescriptor.PopPublisher(500f, false))
            {
                newWid = DispatcherStatusDescriptor.PopPublisher(500f, false);
            }

            // m_InterceptorMock stays square, and _RepositoryMock's height follows it.
            m_InterceptorMock.Height = newWid;
            m_InterceptorMock.Width = newWid;
            _RepositoryMock.Height = m_InterceptorMock.Height;

            // These cached values are what the next call compares against to decide whether
            // anything changed.
            _TestsMock = _ClassMock.SplitterDistance;
            _StrategyMock = newWid;
            creatorMock = newHei;
            m_ServerMock = hideLyric;
        }

        /// <summary>
        ///     Retrieve filenames of selected media files
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HashSet<string> SetupStatus()
        {
            // The HashSet removes duplicate paths. A Tag that is not a string is added as a single
            // null entry, and the bool in each tuple is ignored.
            HashSet<string> setup = new HashSet<string>();
            foreach ((ListViewItem, bool) visitor in InterruptSerializer)
            {
                ListViewItem reg = visitor.Item1;
                setup.Add(reg.Tag as string);
            }

            return setup;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListStatus()
        {
            // The items pass through InvokeError first. Emptying InterruptSerializer afterwards
            // makes SetupStatus return an empty set until files are tracked again.
            InvokeError(m_ModelItem.Items);

            InterruptSerializer.Clear();
            LogoutStatus(null, null);
            PublishStatus(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InterruptStatus(object value, EventArgs reg)
        {
            // The context carries this form and a new ErrorAttr. If the dialog opened by
            // ConnectItem(true, true) returns anything but OK, the method stops before any list or
            // state is cleared.
            ParamAuthentication context = new ParamAuthentication();
            context.m_ProccesorAuthentication = this;
            context.m_QueueAuthentication = new ErrorAttr();
            if (context.m_QueueAuthentication.ConnectItem(true, true) != DialogResult.OK)
            {
                return;
            }

            TestsAttributeInstance ret = new TestsAttributeInstance();
            ret._AdapterAuthentication = context;

            DeleteSerializer().Clear();

            #region Refresh listview
            ListStatus();
            #endregion

            #region Add files

            // The list is created before ForEach runs, so ret.ViewWorker has a collection to work
            // with. Each entry from CollectMethod() is passed to ViewWorker in turn.
            ret.writerAuthentication = new List<ListViewFileSettingFileInfo>();
            ret._AdapterAuthentication.m_QueueAuthentication.CollectMethod().ForEach(ret.ViewWorker);
            RevertDispatcher();

            // The writer is built from StartSerializer() and passed to IncludeStatus with the
            // collected file list. PopItem is called on it only after IncludeStatus returns.
            RepositoryConsumerWriter backuper = new RepositoryConsumerWriter(StartSerializer());
            IncludeStatus(ret.writerAuthentication, backuper);
            backuper.PopItem();

            #endregion
        }
    }
}
