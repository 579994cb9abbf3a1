/*
 * Event handlers and helpers of the track-information edit form load cover pictures, copy fields
 * from a chosen tag into the form's combo boxes, manage the picture list, rebuild the list view's
 * column layout and start tagging. A new picture is wrapped as a ResolverServiceMock holding the
 * file's raw bytes and the "Front Cover" annotation, then handed to IncludeDispatcher. Batch
 * operations create a RulesProduct from DestroyList(), pass it down to the worker method, and call
 * ValidateContainer on it after the work returns. The static CustomizeDispatcher checks each
 * picture against size, type and resolution limits and runs a compression chain when needed,
 * flagging the picture through m_ModelParams when that chain returns false or throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using MusicTag.Annotations;
using MusicTag.Collections;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Domains;
using MusicTag.Maps;
using MusicTag.Parsers;
using MusicTag.Producers;
using MusicTagWinApp.Common;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Library.Forms;
using MusicTagWinApp.Library.UserControls;
using MusicTagWinApp.Maps;
using MusicTagWinApp.Producers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.UC;
using MusicTagWinApp.Utils;
using MusicTagWinApp.Watchers;
using MusicTagWinApp.Web;
using Newtonsoft.Json;

namespace MusicTagWinApp.Structs
{
    /// <summary>
    /// 曲目信息编辑窗口
    /// </summary>
    internal partial class ComposerProductStruct : Form
    {
        /// <summary>
        /// File.ReadAllBytes throws when the path cannot be read, which is why CreateDispatcher and
        /// DeleteDispatcher check File.Exists before calling this; includecol is passed through to
        /// IncludeDispatcher unchanged.
        /// </summary>
        private void AddDispatcher(string item, bool includecol = false)
        {
            StubResolver.ResolverServiceMock pic = new StubResolver.ResolverServiceMock
            {
                m_IndexerParams = File.ReadAllBytes(item),
                m_AnnotationParams = "Front Cover"
            };
            IncludeDispatcher(pic, includecol);
        }

        /// <summary>
        /// Handles the open-picture action: it sets up the shared file dialog, and only an OK
        /// result adds the picture.
        /// </summary>
        private void AwakeDispatcher(object last, EventArgs selection)
        {
            // 打开新图片
            AssetProducer(stateInterpreter, threadInterpreter.GetString("openFileDialog1.PictureFilter"));
            // 只选一张图
            stateInterpreter.Multiselect = false;
            // 清空文件名
            stateInterpreter.FileName = "";
            // 打开对话框
            if (stateInterpreter.ShowDialog() == DialogResult.OK)
            {
                AddDispatcher(stateInterpreter.FileName);
            }
        }

        /// <summary>
        /// A null source means the picture dialog opens without a preselected source.
        /// </summary>
        private void QueryDispatcher(object value, EventArgs cust)
        {
            CreateDispatcher(null);
        }

        /// <summary>
        /// Runs only when more than one row is selected; each row's Tag is read as a string and
        /// passed to the dialog.
        /// </summary>
        private void PatchDispatcher(object setup, EventArgs pred)
        {
            bool isMulti = queueContainer.SelectedItems.Count > 1;
            if (!isMulti) return;

            List<string> list = new List<string>();
            foreach (ListViewItem item in queueContainer.SelectedItems)
            {
                list.Add(item.Tag as string);
            }
            HelperParamsCollection f = new HelperParamsCollection();
            f.VisitContainer(list);

            HelperParamsCollection form = f;
            if (form.ShowDialog() == DialogResult.OK && form.StopContainer() != null)
            {
                // Whatever annotation the chosen picture had, it is replaced with "Front Cover"
                // before the picture is added.
                form.StopContainer().m_AnnotationParams = "Front Cover";
                IncludeDispatcher(form.StopContainer());
            }
        }

        /// <summary>
        /// Does nothing until _FacadeInterpreter is loaded; the dialog's chosen path must exist on
        /// disk before it is added as a picture.
        /// </summary>
        private void CreateDispatcher(SOURCE? config)
        {
            if (_FacadeInterpreter == null) return;

            ManagerProductStruct form = new ManagerProductStruct();
            form.RevertList(AssetDispatcher());
            form.ReadIdentifier(config);

            if (form.ShowDialog() == DialogResult.OK && File.Exists(form.FlushIdentifier().AddOrder()))
                AddDispatcher(form.FlushIdentifier().AddOrder());
        }

        /// <summary>
        /// Copies fields from a tag picked in a dialog into the form; the flags from
        /// EventService.NewInterpreter() decide which fields are copied.
        /// </summary>
        private void DeleteDispatcher(SOURCE? last)
        {
            if (_FacadeInterpreter == null) return;

            DispatcherParserAnnotation form = new DispatcherParserAnnotation();
            form.ForgotProduct(AssetDispatcher());
            form.ResolveProduct(last);

            if (form.ShowDialog() == DialogResult.OK)
            {
                WrapperResolver tag = form.ReadInterpreter();
                // val?.ToString() lets a null tag field set the combo text without a
                // NullReferenceException.
                var setText = new Action<ComboBox, object>((combo, val) => combo.Text = val?.ToString());
                var fillKeys = EventService.NewInterpreter();

                if (fillKeys["title"])
                    setText(messageInterpreter, tag.Title);

                if (fillKeys["artist"])
                    setText(_AttrInterpreter, tag.Artist);

                if (fillKeys["album"])
                    setText(_StatusInterpreter, tag.Album);

                if (fillKeys["year"])
                    setText(_RepositoryInterpreter, tag.DestroyDatabase());

                if (fillKeys["trackstr"])
                    setText(m_ResolverAdapter, tag.Track);

                if (fillKeys["discstr"])
                    setText(_ParamsAdapter, tag.Disc);

                if (fillKeys["genre"])
                    setText(annotationInterpreter, tag.InterruptDatabase());

                if (fillKeys["comment"])
                    setText(tagInterpreter, tag.Comment);

                if (fillKeys["lyrics"])
                    setText(m_MockInterpreter, tag.GetDatabase()?.DisableOrder());

                // The picture is added only when the tag gives a non-blank path that exists, and
                // includecol is set to true for it.
                if (fillKeys["picture"] && tag.NewDatabase() != null && !string.IsNullOrWhiteSpace(tag.NewDatabase().AddOrder()) &&
                    File.Exists(tag.NewDatabase().AddOrder()))
                {
                    AddDispatcher(tag.NewDatabase().AddOrder(), true);
                }

                // When the year is wanted but the tag has none, a lookup dialog is built.
                // OrderDispatcher is async void, so it runs up to its first incomplete await and
                // returns before CountIdentifier is called.
                if (fillKeys["year"] && string.IsNullOrWhiteSpace(tag.DestroyDatabase()))
                {
                    var dlg = new TokenizerOrderProducer(DestroyList());
                    dlg.SetIdentifier(Resources.ResolveAdvisor());
                    OrderDispatcher(tag, dlg);
                    dlg.CountIdentifier();
                }
            }
        }

        /// <summary>
        /// Hands StopDispatcher two callbacks bound to the tag, one dispatched with this form as
        /// owner, plus two values read from the tag.
        /// </summary>
        private async void OrderDispatcher(WrapperResolver v, TokenizerOrderProducer counter)
        {
            await counter.StopDispatcher((tx) => v.ComposerListener().DispatchMock(this, tx), (i) => v.PollMock(i), v.OwnerIndexer(), v.ReaderRegistry());
        }

        /// <summary>
        /// Toggles the resize flag and shows the target size, e.g. a limit of 800 shows "800x800",
        /// or "&lt;keep&gt;" when off.
        /// </summary>
        private void ResetDispatcher(object v, EventArgs cfg)
        {
            m_WorkerInterpreter = !m_WorkerInterpreter;
            int limit = Settings.Default.PictureResolutionLimits;
            tokenContainer.Text = m_WorkerInterpreter ? $"{limit}x{limit}" : "<keep>";
        }

        /// <summary>
        /// Removes the current picture, so _FieldInterpreter must be a valid index, and then resets
        /// it to the first picture.
        /// </summary>
        private void ValidateDispatcher(object i, EventArgs ord)
        {
            List<StubResolver.ResolverServiceMock> pictures = InsertDispatcher();
            if (pictures.Any())
            {
                pictures.RemoveAt(_FieldInterpreter);
                _FieldInterpreter = 0;
            }
            else if (_TaskInterpreter != null)
            {
                _TaskInterpreter = null;
                m_WorkerInterpreter = false;
            }
            RemoveDispatcher();
        }

        private void RestartDispatcher(object i, EventArgs ord)
        {
            InsertMerchant(true);
        }

        /// <summary>
        /// Opens the current picture with the shell's default program, but only when it has a type
        /// and both numeric fields are positive.
        /// </summary>
        private void ListDispatcher(object asset, EventArgs result)
        {
            try
            {
                StubResolver.ResolverServiceMock state = (_FacadeInterpreter["allpicturedata"] as List<StubResolver.ResolverServiceMock>)[_FieldInterpreter];
                if (state.expressionParams != null && state.m_ConnectionParams > 0 && state._BaseParams > 0)
                {
                    string ext = RuleResolver.SearchAlgo(state.expressionParams, "");
                    // The extension comes from the picture's type, and the same tempcover name is
                    // overwritten each time.
                    string tmp = RuleResolver.RateAlgo() + "tempcover" + ext;
                    File.WriteAllBytes(tmp, state.m_IndexerParams);
                    Process.Start(tmp);
                }
            }
            catch (Exception ex)
            {
                RuleResolver.MapAlgo($"{Resources.InterruptGlobal()}, {Resources.SelectGlobal()}: {ex.Message}");
            }
        }

        private void RunDispatcher(object value, EventArgs connection)
        {
            LoginDispatcher(true, true, true);
        }

        /// <summary>
        /// Applies the change to the items returned by ConcatParser().
        /// </summary>
        private void LoginDispatcher(bool isident, bool issecond, bool removerule, (string input, bool remove)? visitor2 = null)
        {
            ChangeDispatcher(ConcatParser(), isident, issecond, removerule, visitor2);
        }

        /// <summary>
        /// A RulesProduct is made only when allowfilter is true, and it is validated after
        /// RevertParser finishes; with null the validation is skipped.
        /// </summary>
        private void ChangeDispatcher(ProccesorList[] task, bool ismap, bool allowfilter, bool compareinit2, (string input, bool remove)? asset3 = null, bool isident4 = false)
        {
            // 正则处理谨慎使用
            RulesProduct processor = allowfilter ? new RulesProduct(DestroyList()) : null;
            RevertParser(task, processor, ismap, compareinit2, asset3, isident4);
            processor?.ValidateContainer();
        }

        /// <summary>
        /// The order is fixed: CalcParser and EnableMerchant run before InvokeParser receives the
        /// new processor, which is validated last.
        /// </summary>
        private void ConcatDispatcher(object param, EventArgs pred)
        {
            CalcParser();
            EnableMerchant();
            RulesProduct processor = new RulesProduct(DestroyList());
            InvokeParser(processor);
            processor.ValidateContainer();
        }

        /// <summary>
        /// Saves each column's current width into its ColumnHeaderInfo. Hidden columns (width 0)
        /// keep their stored width, or get StartAlgo(100) when none was ever stored.
        /// </summary>
        private void ConnectDispatcher()
        {
            foreach (ColumnHeader clmn in CancelProducer(queueContainer))
            {
                var info = clmn.Tag as DecoratorAlgoMap.ColumnHeaderInfo;
                if (clmn.Width > 0)
                {
                    info.width = PrintProducer(clmn);
                }
                else
                {
                    // 以前的宽度是0
                    if (info.width == 0)
                    {
                        info.width = RuleResolver.StartAlgo(100);
                    }
                }
            }
        }

        /// <summary>
        /// 选项设置
        /// </summary>
        private void InstantiateDispatcher(object last, EventArgs col)
        {
            // Widths are captured before the dialog opens so that the widths of visible columns
            // survive the rebuild.
            ConnectDispatcher();
            var form = new DecoratorAlgoMap();
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Shown items get consecutive indexes in dialog order, and a hidden item records
                // the next free index. Example: A shown, B hidden, C shown gives A=0,
                // B.beforeHideDisplayIndex=1, C=1.
                int displayIndex = 0;
                foreach (ListViewItem item in form.RestartResolver())
                {
                    var info = item.Tag as DecoratorAlgoMap.ColumnHeaderInfo;
                    // 操作显示
                    if (PushProducer(item))
                    {
                        info.displayIndex = displayIndex++;
                    }
                    else
                    {
                        info.beforeHideDisplayIndex = displayIndex;
                    }
                    info.isShow = item.Checked;
                }

                // Hidden columns then take the indexes after all shown ones; in the example B gets
                // 2.
                foreach (var item in DecoratorAlgoMap.ResetResolver())
                {
                    if (!item.isShow)
                        item.displayIndex = displayIndex++;
                }

                // Shown columns get back tempWidth and hidden ones get width 0, then each column
                // takes its computed display order.
                foreach (ColumnHeader clmn in queueContainer.Columns)
                {
                    var info = clmn.Tag as DecoratorAlgoMap.ColumnHeaderInfo;
                    if (info.isShow)
                        clmn.Width = info.tempWidth;
                    else
                        clmn.Width = 0;

                    clmn.DisplayIndex = info.displayIndex;
                }

                // The new layout is stored and the settings are saved before the list view is
                // redrawn.
                DecoratorAlgoMap.CalculateResolver();
                RestartProducer(Settings.Default);
                queueContainer.Refresh();
            }
        }

        /// <summary>
        /// When ispred is true the limits are fixed at 10240000 bytes, resolution 0 and "AUTO".
        /// Otherwise they come from settings, e.g. 500 KB becomes 512000 bytes.
        /// </summary>
        public static void CustomizeDispatcher(List<StubResolver.ResolverServiceMock> setup, bool ispred)
        {
            FacadeIdentifier filter = new FacadeIdentifier
            {
                _FieldIdentifier = ispred ? 10240000 : Settings.Default.PictureSizeLimitsKB * 1024, //10MB 文件要求小于10MB否则丢弃（邮箱限制是15MB）
                taskIdentifier = ispred ? 0 : Settings.Default.PictureResolutionLimits,
                _WorkerIdentifier = ispred ? "AUTO" : Settings.Default.PictureFormatLimits
            };
            // A size limit of zero or less means no limit, so it is replaced by long.MaxValue.
            if (filter._FieldIdentifier <= 0)
            {
                filter._FieldIdentifier = long.MaxValue;
            }
            foreach (StubResolver.ResolverServiceMock pic in setup)
            {
                ContextProductStruct predicate = new ContextProductStruct
                {
                    m_ServerIdentifier = filter,
                    contextIdentifier = pic,
                };
                ContainerServiceMock processor = new ContainerServiceMock
                {
                    m_ListenerIdentifier = predicate
                };
                // The flag starts as false, so a picture that needs no processing stays unflagged.
                processor.m_ListenerIdentifier.contextIdentifier.m_ModelParams = false;

                // A picture passes as-is only when it fits the byte limit, its type is in
                // StopParams(), and the format limit is "AUTO" or the picture is JPEG.
                processor._BridgeIdentifier = processor.m_ListenerIdentifier.contextIdentifier.m_IndexerParams.Length <= processor.m_ListenerIdentifier.m_ServerIdentifier._FieldIdentifier &&
                                                        StubResolver.StopParams().Contains(processor.m_ListenerIdentifier.contextIdentifier.expressionParams) &&
                                                        (processor.m_ListenerIdentifier.m_ServerIdentifier._WorkerIdentifier == "AUTO" || processor.m_ListenerIdentifier.contextIdentifier.expressionParams == "image/jpeg");

                // Processing runs when the picture fails that check or whenever a resolution limit
                // is set.
                if (processor._BridgeIdentifier == false || processor.m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier != 0)
                {
                    processor.poolIdentifier = null;
                    processor.m_ConfigIdentifier = processor.WriteSpecification;
                    processor.producerIdentifier = processor.ComputeSpecification;
                    processor.setterIdentifier = processor.CloneSpecification;
                    // Without a resolution limit the eleven-step chain is used; with one, the
                    // four-step chain is used.
                    if (processor.m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier == 0)
                    {
                        processor.m_StructIdentifier = new Func<bool>[] { processor.InvokeSpecification, processor.DefineSpecification, processor.RateSpecification, processor.ViewSpecification, processor.FillSpecification, processor.ForgotSpecification, processor.PrintSpecification, processor.LogoutSpecification, processor.ResolveSpecification, processor.RevertSpecification, processor.SelectEvent };
                    }
                    else
                    {
                        processor.m_StructIdentifier = new Func<bool>[] { processor.DestroyEvent, processor.ReadEvent, processor.PublishEvent, processor.InterruptEvent };
                    }

                    // The flag is set when PushEvent returns false or throws, and poolIdentifier
                    // is disposed in every case.
                    try
                    {
                        Func<bool> r = processor.PushEvent;
                        processor.m_ListenerIdentifier.contextIdentifier.m_ModelParams = !r();
                    }
                    catch (Exception ex)
                    {
                        processor.m_ListenerIdentifier.contextIdentifier.m_ModelParams = true;
                        Console.WriteLine("compress picture fail: " + ex.Message);
                    }
                    finally
                    {
                        processor.poolIdentifier?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the leading digits as a number: "12/14" gives 12, "abc" gives -1, and digits too
        /// large for int give 0.
        /// </summary>
        private int VerifyDispatcher(string asset)
        {
            Match h = Regex.Match(asset, @"^\d+");
            if (!h.Success) return -1;
            if (int.TryParse(h.Groups[0].Value, out int ret)) return ret;
            return 0;
        }

        /// <summary>
        /// 打标签
        /// </summary>
        private void StartDispatcher(object setup, EventArgs pred)
        {
            // Track and disc text must pass CreateMerchant with their messages; the first failure
            // stops tagging.
            Func<string, string, bool> fun = (name, queue) => CreateMerchant(name, queue);
            if (!(fun.Invoke("trackstr", Resources.SortGlobal())
                && fun.Invoke("discstr", Resources.MapGlobal())))
            {
                return;
            }
            // 多文件不予处理没设置的项目
            if (queueContainer.SelectedItems.Count > 1 && !RuleResolver.SetupAlgo(string.Format(Resources.CheckAdvisor() + "\n" + RateDispatcher(), InsertProducer(queueContainer).Count)))
            {
                return;
            }
            // Collects every combo box's text under its key for the write.
            Dictionary<string, object> param = new Dictionary<string, object>();
            foreach (KeyValuePair<string, ComboBox> item in CustomizeMerchant())
            {
                param.Add(item.Key, item.Value.Text);
            }
            ProccesorList[] v2 = ConcatParser();
            // A null result from ConnectParser cancels tagging.
            bool? condition = ConnectParser(v2);
            if (condition == null) return;

            // One file gets the form's whole picture list; several files get _TaskInterpreter only
            // when it is non-empty, or an empty list when it is null; zero files returns.
            if (v2.Count() == 1)
            {
                // 单个文件才保存数组
                if (_FacadeInterpreter != null)
                {
                    var allpicturedata = _FacadeInterpreter["allpicturedata"] as List<StubResolver.ResolverServiceMock>;
                    param.Add("allpicturedata", allpicturedata);
                }
            }
            else if (v2.Count() > 1)
            {
                if (_TaskInterpreter != null)
                {
                    if (_TaskInterpreter.Any())
                        param.Add("allpicturedata", _TaskInterpreter);
                }
                else
                {
                    param.Add("allpicturedata", new List<StubResolver.ResolverServiceMock>());
                }
            }
            else
            {
                return;
            }

            // The resize flag decides whether pictures are resized during the write.
            RulesProduct processor = new RulesProduct(DestroyList());
            FillDispatcher(v2, processor, param, condition.GetValueOrDefault(), m_WorkerInterpreter);
            processor.ValidateContainer();
        }
    }
}
