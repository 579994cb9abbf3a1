/*
 * Event handlers for a Windows Forms window that act on the items selected in `_FacadeGetter`,
 * plus an `OnLoad` override that restores saved window geometry and list sorting. Most batch
 * handlers share one shape. They confirm with the user, gather entries through `ConnectItem`, and
 * sometimes ask `RunItem` for an overwrite choice, where a null answer cancels. They then
 * construct a `MapItemComp` from `AwakePool()`, pass it to the worker routine, and finish with
 * `ChangeGetter` on that same instance; `FlushInitializer`'s batch branch calls `DestroyMap`
 * instead. The single-item paths report problems through `ValueItemComp.MoveAuthentication` rather
 * than throwing. `OnLoad` calls the base first, then restores the window and the list sort in two
 * separate try blocks, so a failure in one does not stop the other.
 */
using MusicTag.Composer;
using MusicTag.Maps;
using MusicTag.Tasks;
using MusicTag.Writers;
using MusicTagWinApp;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Branches on the selection size: more than one item runs a confirmed batch, exactly one
        /// writes `m_PolicyDefinition.Text` to a file derived from the current item, and zero
        /// selected items does nothing.
        /// </summary>
        private void ResolveInitializer(object sender, EventArgs e)
        {
            if (_FacadeGetter.SelectedItems.Count > 1)
            {
                // The selection count is passed as the format argument. A false answer from
                // `ViewAuthentication` skips the batch entirely.
                if (ValueItemComp.ViewAuthentication(
                        string.Format(Resources.CalculateBridge() + "\n" + RateRequest(),
                            _FacadeGetter.SelectedItems.Count)))
                {
                    RegistryPool[] strings = ConnectItem();
                    MapItemComp reader_db = new MapItemComp(AwakePool());
                    ValidateInitializer(strings, reader_db);

                    // Called only after `ValidateInitializer` has returned, on the same instance
                    // it was given.
                    reader_db.ChangeGetter();
                }
            }
            else if (_FacadeGetter.SelectedItems.Count == 1)
            {
                // All four conditions must hold: a current definition exists, `FillRules`
                // succeeds, its backing file exists on disk, and the text box is not blank.
                // Otherwise the error message below is shown.
                if (_ClassDefinition != null &&
                    _ClassDefinition.FillRules() &&
                    File.Exists(_ClassDefinition.TestAlgo()) &&
                    !string.IsNullOrWhiteSpace(m_PolicyDefinition.Text))
                {
                    try
                    {
                        // Both calls are fed from the absolute path of the existing file, so
                        // relative paths from `TestAlgo` are resolved first.
                        SpecificationRulesMap getDefaultConfigMap = new SpecificationRulesMap();
                        FileInfo getDefaultConfigMap1 = new FileInfo(_ClassDefinition.TestAlgo());
                        getDefaultConfigMap.CountTokenizer(
                            ValueItemComp.MapAuthentication(getDefaultConfigMap1.FullName));
                        getDefaultConfigMap.FindTokenizer(
                            ValueItemComp.InvokeAuthentication(getDefaultConfigMap1.FullName, _ClassDefinition));

                        // The target path is joined with a literal backslash, so it assumes
                        // Windows path rules.
                        string args = getDefaultConfigMap.ResetTokenizer() + @"\" +
                                      getDefaultConfigMap.CloneTokenizer();

                        // A new target is written straight away with the encoding named in
                        // settings. An existing target is written only if `CompareTokenizer`
                        // returns OK, and then goes to the path from `VisitMap` using the map's
                        // own encoding.
                        if (!File.Exists(args))
                        {
                            // `Encoding.GetEncoding` throws for an unknown name; the catch below
                            // turns that into a message.
                            File.WriteAllText(
                                args,
                                m_PolicyDefinition.Text,
                                Encoding.GetEncoding(
                                    Settings.Default.SaveLrcFileDefaultEncoding));

                            ValueItemComp.PrepareAuthentication(
                                string.Format(Resources.QueryInterceptor(), args));
                        }
                        else if (getDefaultConfigMap.CompareTokenizer() == DialogResult.OK)
                        {
                            File.WriteAllText(
                                (string)VisitMap(getDefaultConfigMap),
                                m_PolicyDefinition.Text,
                                Encoding.GetEncoding(
                                    getDefaultConfigMap.Encoding));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building the path or writing is shown as a message and
                        // not rethrown.
                        ValueItemComp.MoveAuthentication(ex.Message);
                    }
                }
                else
                {
                    ValueItemComp.MoveAuthentication(Resources.PatchInterceptor());
                }
            }
        }

        /// <summary>
        /// For several selected items, runs `AwakeInitializer` after confirmation and then finishes
        /// with `DestroyMap`. For exactly one item, it always opens the save dialog through
        /// `QueryInitializer(true)`.
        /// </summary>
        private void FlushInitializer(object sender, EventArgs e)
        {
            if (_FacadeGetter.SelectedItems.Count > 1)
            {
                if (ValueItemComp.ViewAuthentication(
                        string.Format(Resources.InsertBridge() + "\n" + RateRequest(),
                            _FacadeGetter.SelectedItems.Count)))
                {
                    RegistryPool[] strings = ConnectItem();
                    MapItemComp reader_db = new MapItemComp(AwakePool());
                    AwakeInitializer(strings, reader_db);
                    DestroyMap(reader_db);
                }
            }
            else if (_FacadeGetter.SelectedItems.Count == 1)
            {
                QueryInitializer(true);
            }
        }

        /// <summary>
        /// Saves one picture's bytes from the current definition. It picks the picture at index
        /// `_RecordDefinition` from the list returned for the `"allpicturedata"` key. When
        /// `outputlast` is false, it may write to a default path without a dialog.
        /// </summary>
        private void QueryInitializer(bool outputlast)
        {
            // The pattern match fails for a null or non-list result, and the index must be below
            // the list's count, so both cases fall to the error message.
            if (_ClassDefinition != null &&
                _ClassDefinition.FillRules() &&
                File.Exists(_ClassDefinition.TestAlgo()) &&
                MoveMap(_ClassDefinition, "allpicturedata") is List<SchemaPrinterConsumer.RequestGetterID> pictures &&
                _RecordDefinition < pictures.Count)
            {
                try
                {
                    SchemaPrinterConsumer.RequestGetterID picture = pictures[_RecordDefinition];
                    // The picture needs a non-null `m_WrapperAlgo` and positive `testsAlgo` and
                    // `_WorkerAlgo` values before anything is written.
                    if (picture.m_WrapperAlgo != null && picture.testsAlgo > 0 && picture._WorkerAlgo > 0)
                    {
                        string directory = Path.GetDirectoryName((string)PublishMap(_ClassDefinition));
                        string name = Path.GetFileNameWithoutExtension((string)PublishMap(_ClassDefinition));
                        // The path reuses the directory and base name of the definition's path and
                        // takes its extension from `EnableAuthentication`, with `".jpg"` passed
                        // in. For example, `C:\Music\song.mp3` becomes `C:\Music\song` plus that
                        // extension.
                        string path = directory + @"\" + name +
                                      ValueItemComp.EnableAuthentication(picture.m_WrapperAlgo, ".jpg");

                        // With `outputlast` true, the dialog is always shown. Otherwise the dialog
                        // appears only when `GetMap(path)` is true; if not, the bytes are written
                        // silently to `path` and a notice follows.
                        if (outputlast || GetMap(path))
                        {
                            string filter = ValueItemComp.VisitAuthentication(picture.m_WrapperAlgo);
                            if (!string.IsNullOrWhiteSpace(filter))
                            {
                                // The filter is replaced only when it is non-blank, so a blank
                                // result keeps whatever filter the dialog already had.
                                _RulesGetter.Filter = filter;
                            }

                            ValidateMap(_RulesGetter, directory);
                            _RulesGetter.FileName = name;

                            if (_RulesGetter.ShowDialog() == DialogResult.OK)
                            {
                                // `WriteAllBytes` replaces any existing file at the chosen name.
                                File.WriteAllBytes(_RulesGetter.FileName, picture.propertyAlgo);
                            }
                        }
                        else
                        {
                            StopMap(path, picture.propertyAlgo);
                            ValueItemComp.PrepareAuthentication(Resources.ResolveInterceptor());
                        }
                    }
                    else
                    {
                        ValueItemComp.MoveAuthentication(Resources.DeleteBridge());
                    }
                }
                catch (Exception ex)
                {
                    // The message combines `ListMap()`, a resource text and the exception text.
                    ValueItemComp.MoveAuthentication(
                        string.Format("{0}, {1}: {2}", ListMap(), Resources.IncludeBridge(), ex.Message));
                }
            }
            else
            {
                ValueItemComp.MoveAuthentication(Resources.DeleteBridge());
            }
        }

        /// <summary>
        /// Exports the selection through a `Container` dialog. The overwrite question is asked only
        /// when `PrintMap(dialog)` is false, and closing that question without an answer aborts
        /// before any work starts.
        /// </summary>
        private void PublishInitializer(object sender, EventArgs e)
        {
            MusicTagWinApp.Common.Container dialog = new MusicTagWinApp.Common.Container();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                RegistryPool[] strings = ConnectItem();
                bool overwrite = false;
                if (!PrintMap(dialog))
                {
                    bool? answer = RunItem(strings);
                    if (!answer.HasValue)
                    {
                        return;
                    }

                    overwrite = answer.Value;
                }

                MapItemComp reader_db = new MapItemComp(AwakePool());
                // `InvokeInitializer` is passed as a callback alongside the overwrite flag.
                dialog.ListPrinter(strings.Select(ak.gq.il).ToArray(), reader_db, overwrite, InvokeInitializer);
                reader_db.ChangeGetter();
            }
        }

        /// <summary>
        /// Runs a `GlobalTokenizerWriter` on the selection once `SearchMap` returns OK.
        /// `writer.MapDefinition()` picks one of two routines, and a null overwrite answer cancels
        /// both.
        /// </summary>
        private void CreateInitializer(object sender, EventArgs e)
        {
            GlobalTokenizerWriter writer = new GlobalTokenizerWriter();
            if (SearchMap(writer) == DialogResult.OK)
            {
                RegistryPool[] strings = ConnectItem();
                bool? answer = RunItem(strings);
                // `GetValueOrDefault` is read before the null check, but a null answer returns
                // before `overwrite` is used.
                bool overwrite = answer.GetValueOrDefault();
                if (!answer.HasValue)
                {
                    return;
                }

                MapItemComp reader_db = new MapItemComp(AwakePool());
                if (writer.MapDefinition())
                {
                    writer.CheckDefinition(strings.Select(ak.gq.im).ToArray(), reader_db, overwrite,
                        CustomizeInitializer);
                }
                else
                {
                    // The closure object holds this form and the projected array, so its
                    // `DestroyWriter` callback can reach them when `InitDefinition` invokes it.
                    FacadeRulesMap closure = new FacadeRulesMap();
                    closure.m_CandidateAlgo = this;
                    closure.globalAlgo = strings.Select(ak.gq.io).ToArray();
                    writer.InitDefinition(closure.globalAlgo, reader_db, IncludeInitializer(), closure.DestroyWriter);
                }

                reader_db.ChangeGetter();
            }
        }

        /// <summary>
        /// Confirms with the selection count, then runs `ForgotRequest` with `"chscht_handle"` set
        /// to false. `WriteInitializer` is identical except for its prompt text and a true value
        /// for that option.
        /// </summary>
        private void SetupInitializer(object sender, EventArgs e)
        {
            int count = _FacadeGetter.SelectedItems.Count;
            // With no selection the method returns without prompting.
            if (count == 0 ||
                !ValueItemComp.ViewAuthentication(string.Format(
                    Resources.LoginBridge() + "(" +
                    _DatabaseDefinition.GetString("menuStrip1.Batch.TagsChtToChs") + ")\n" + RateRequest(),
                    count)))
            {
                return;
            }

            Dictionary<string, object> options = new Dictionary<string, object> { { "chscht_handle", false } };
            MapItemComp reader_db = new MapItemComp(AwakePool());
            RegistryPool[] strings = ConnectItem();
            bool? answer = RunItem(strings);
            // A null overwrite answer cancels, and then `ChangeGetter` is not called either.
            if (answer.HasValue)
            {
                ForgotRequest(strings, reader_db, options, answer.Value, false);
                reader_db.ChangeGetter();
            }
        }

        private void WriteInitializer(object sender, EventArgs e)
        {
            int count = _FacadeGetter.SelectedItems.Count;
            if (count == 0 ||
                !ValueItemComp.ViewAuthentication(string.Format(
                    (string)ResolveMap() + "(" +
                    _DatabaseDefinition.GetString("menuStrip1.Batch.TagsChsToCht") + ")\n" + RateRequest(),
                    count)))
            {
                return;
            }

            Dictionary<string, object> options = new Dictionary<string, object> { { "chscht_handle", true } };
            MapItemComp reader_db = new MapItemComp(AwakePool());
            RegistryPool[] strings = ConnectItem();
            bool? answer = RunItem(strings);
            if (answer.HasValue)
            {
                ForgotRequest(strings, reader_db, options, answer.Value, false);
                reader_db.ChangeGetter();
            }
        }

        /// <summary>
        /// Builds one tuple per entry with a null middle element and runs `ManageRequest` with
        /// false. `PrepareInitializer` differs only in the prompt resource key and the true flag.
        /// Neither asks the overwrite question.
        /// </summary>
        private void ReadInitializer(object sender, EventArgs e)
        {
            int count = _FacadeGetter.SelectedItems.Count;
            if (count == 0 ||
                !ValueItemComp.ViewAuthentication(string.Format(
                    Resources.RunBridge() + "(" +
                    _DatabaseDefinition.GetString("menuStrip1.Batch.FilenameChtToChs") + ")\n" + RateRequest(),
                    count)))
            {
                return;
            }

            MapItemComp reader_db = new MapItemComp(AwakePool());
            (string, string, int)[] files = ConnectItem()
                .Select(lvii => (lvii.methodPool, (string)null, lvii.templatePool))
                .ToArray();
            ManageRequest(files, reader_db, false);
            reader_db.ChangeGetter();
        }

        private void PrepareInitializer(object sender, EventArgs e)
        {
            int count = _FacadeGetter.SelectedItems.Count;
            if (count == 0 ||
                !ValueItemComp.ViewAuthentication(string.Format(
                    Resources.RunBridge() + "(" +
                    _DatabaseDefinition.GetString("menuStrip1.Batch.FilenameChsToCht") + ")\n" + RateRequest(),
                    count)))
            {
                return;
            }

            MapItemComp reader_db = new MapItemComp(AwakePool());
            (string, string, int)[] files = ConnectItem()
                .Select(lvii => (lvii.methodPool, (string)null, lvii.templatePool))
                .ToArray();
            ManageRequest(files, reader_db, true);
            reader_db.ChangeGetter();
        }

        /// <summary>
        /// Opens the settings dialog and acts only on OK. It re-triggers `_StateGetter` when
        /// `InvokePool` reports true and recomputes window and tray visibility when `UpdatePool`
        /// reports true.
        /// </summary>
        private void MoveInitializer(object sender, EventArgs e)
        {
            AttrTokenizer settingsDialog = new AttrTokenizer();
            if (settingsDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            if (settingsDialog.InvokePool())
            {
                _StateGetter.PerformClick();
            }

            if (settingsDialog.UpdatePool())
            {
                // The form stays hidden only when it is minimized and `MinimizeToNotiArea` is set.
                Visible = WindowState != FormWindowState.Minimized || !Settings.Default.MinimizeToNotiArea;
                // Because `&&` binds tighter than `||`, the icon shows if
                // `AlwaysShowIconInNofiArea` is set, or if the window is minimized with
                // `MinimizeToNotiArea` set. For example, a minimized window with only
                // `MinimizeToNotiArea` set is hidden and its icon is shown.
                m_IndexerTokenizer.Visible = Settings.Default.AlwaysShowIconInNofiArea ||
                                             Settings.Default.MinimizeToNotiArea &&
                                             WindowState == FormWindowState.Minimized;
            }
        }

        private void SetInitializer(object sender, EventArgs e)
        {
            // The control is disabled before `CreateDecorator` starts, and `ChangeInitializer` is
            // handed over as its callback.
            _ModelGetter.Enabled = false;
            Setter.CreateDecorator(false, ChangeInitializer);
        }

        private void ViewInitializer(object sender, EventArgs e)
        {
            Process.Start(Setter.adapter);
        }

        private void OrderInitializer(object obj, EventArgs e)
        {
            new Record().ShowDialog();
        }

        private void RestartInitializer(object obj, EventArgs e)
        {
            // The checkbox state is saved to user settings at once, not at exit.
            Settings.Default.OverwritePictureboxPicture = databaseGetter.Checked;
            Settings.Default.Save();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            #region 加载窗口配置作用

            try
            {
                // A null deserialization result is replaced by defaults. Any exception skips the
                // rest of the block, leaving the designer size and position.
                MainFormPosSizeInfo =
                    JsonConvert.DeserializeObject<FormPosSizeInfo>(Settings.Default.MainFormPosSizeInfo);

                if (MainFormPosSizeInfo == null)
                {
                    MainFormPosSizeInfo = new FormPosSizeInfo();
                }

                if (MainFormPosSizeInfo.Maximized)
                {
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    if (MainFormPosSizeInfo.Size.HasValue)
                    {
                        Size = MainFormPosSizeInfo.Size.Value;
                    }

                    if (MainFormPosSizeInfo.Location.HasValue)
                    {
                        Location = MainFormPosSizeInfo.Location.Value;
                    }

                    // Width comes from `CancelMap()` while height comes from
                    // `SystemInformation.WorkingArea`. The limit `dt` is each dimension minus 20,
                    // clamped between 20 and the full value: 1920 gives 1900, and 10 gives
                    // `Math.Min(Math.Max(-10, 20), 10)`, which is 10.
                    Rectangle allWorkingArea = CancelMap();
                    int allWorkingAreaWidth = allWorkingArea.Width;
                    int allWorkingAreaHeight = SystemInformation.WorkingArea.Height;
                    Size dt = new Size(
                        Math.Min(Math.Max(allWorkingAreaWidth - 20, 20), allWorkingAreaWidth),
                        Math.Min(Math.Max(allWorkingAreaHeight - 20, 20), allWorkingAreaHeight));

                    // Shrinks the restored size so it never exceeds the working area in either
                    // dimension.
                    Size = new Size(Math.Min(Size.Width, allWorkingAreaWidth),
                        Math.Min(Size.Height, allWorkingAreaHeight));
                    // An X beyond `dt.Width` is pulled back so the left part of the window stays
                    // on screen; Y is handled the same way through `RegisterMap`.
                    if (MapMap(this).X > dt.Width)
                    {
                        Location = new Point(dt.Width, Location.Y);
                    }

                    if (MapMap(this).Y > dt.Height)
                    {
                        RegisterMap(this, new Point(Location.X, dt.Height));
                    }

                    // If the right or bottom edge lies within 20 pixels of the origin, or beyond
                    // it to the left or top, the window is reset to (0, 0).
                    if (Location.X + Size.Width < 20 || Location.Y + Size.Height < 20)
                    {
                        Location = new Point(0, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("mainformpossizeinfo fail " + ex.Message);
            }

            #endregion 加载窗口配置作用

            #region 加载表的配置东西

            try
            {
                // Missing values get defaults: column 0 and ascending order, so `EnableRequest`
                // and the sorter always receive a concrete column and direction.
                SortSetting =
                    JsonConvert.DeserializeObject<TagPoolTask.SortSetting>((string)CalculateMap(Settings.Default));

                if (SortSetting == null)
                {
                    SortSetting = new TagPoolTask.SortSetting();
                }

                if (!SortSetting.Column.HasValue)
                {
                    SortSetting.Column = 0;
                }

                if (SortSetting.SortOrder == SortOrder.None)
                {
                    SortSetting.SortOrder = SortOrder.Ascending;
                }

                EnableRequest(SortSetting.Column, SortSetting.SortOrder);

                // Assigning the sorter alone does not reorder the existing rows, so `Sort` is
                // called explicitly.
                _FacadeGetter.ListViewItemSorter = new TagPoolTask(SortSetting);
                _FacadeGetter.Sort();
                // When no list setting exists yet, a fresh `ListViewFileSetting` is installed and
                // then reset through the getter.
                if (IncludeInitializer() == null)
                {
                    RevertInitializer(new ListViewFileSetting());
                    IncludeInitializer().ResetListSet();
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, and loading continues with whatever
                // was already applied.
                Console.WriteLine("sortsetting fail " + ex.Message);
            }

            #endregion 加载表的配置东西
        }
    }
}
