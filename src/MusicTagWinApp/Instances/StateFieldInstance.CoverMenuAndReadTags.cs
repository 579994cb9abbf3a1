/*
 * Handles the cover-picture menu, tag lookup, tag reading and column-layout actions of the main
 * tag-editing form. Every way of adding a picture (a file, pictures from other selected tracks, a
 * lookup dialog) builds a "Front Cover" picture entry and passes it to FindInterceptor.
 * FindInterceptor then updates m_PictureIndex and redraws the preview. Removing and viewing
 * pictures use the same m_PictureIndex, with m_UtilsField as a fallback list when several tracks
 * are selected. A static pass decides for each picture whether it must be recompressed under the
 * configured size, resolution and format limits, and records failures in ConvertFailed.
 */
using MusicTag.States;
using MusicTagWinApp.Common;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Roles;
using MusicTagWinApp.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
    internal partial class StateFieldInstance : Form
    {
        /// <summary>
        /// Adds one picture to the current picture list and shows it. When GetPictures gives no
        /// list and more than one row is selected, a new list is created and kept in m_UtilsField
        /// so the picture can be applied to the whole selection. With allowattr set or the
        /// roleSystem box checked, earlier pictures are cleared, so the new one replaces them
        /// instead of being appended. Any exception is reported through
        /// DatabaseMapper.ReflectContainer rather than thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindInterceptor(
          ConfigDescriptorState.TestsRegistry res,
          bool allowattr = false)
        {
            try
            {
                List<ConfigDescriptorState.TestsRegistry> testsRegistryList = GetPictures();
                if (testsRegistryList == null && this._ConsumerSystem.SelectedItems.Count > 1)
                {
                    this.m_UtilsField = new List<ConfigDescriptorState.TestsRegistry>();
                    testsRegistryList = this.m_UtilsField;
                }
                if (testsRegistryList == null)
                    return;
                if (allowattr || this.roleSystem.Checked)
                    testsRegistryList.Clear();
                testsRegistryList.Add(res);
                this.m_PictureIndex = SelectPage(testsRegistryList) - 1;
                this.ShowCurrentPicture();
            }
            catch (Exception ex)
            {
                DatabaseMapper.ReflectContainer(string.Format("{0}, {1}: {2}", AddPage(), MusicTagWinApp.Properties.Resources.RevertMap(), ex.Message));
            }
        }

        /// <summary>
        /// Reads the file before FindInterceptor's try block runs, so a missing or unreadable file
        /// throws to the caller instead of being reported. The ismap flag is passed on as the
        /// replace flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableInterceptor(string task, bool ismap = false) => this.FindInterceptor(new ConfigDescriptorState.TestsRegistry()
        {
            Data = File.ReadAllBytes(task),
            TypeName = "Front Cover"
        }, ismap);

        /// <summary>
        /// Menu handler that lets the user pick one image file. The file name is cleared first so
        /// the dialog does not open on the last choice. Cancelling leaves the pictures unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CallInterceptor(object last, EventArgs visitor)
        {
            this.connectionField.Filter = this._RoleField.GetString("openFileDialog1.PictureFilter");
            this.connectionField.Multiselect = false;
            this.connectionField.FileName = "";
            if (this.connectionField.ShowDialog() != DialogResult.OK)
                return;
            this.EnableInterceptor(this.connectionField.FileName);
        }

        /// <summary>
        /// Opens the picture lookup with no source preselected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushInterceptor(object v, EventArgs token) => this.PostInterceptor(new SOURCE?());

        /// <summary>
        /// Offers the pictures of the other selected tracks as a new cover, so it only proceeds
        /// when UpdatePage reports at least 2 for the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InsertInterceptor(object item, EventArgs second)
        {
            if (UpdatePage(this._ConsumerSystem.SelectedItems) < 2)
                return;
            List<string> list = new List<string>();
            IEnumerator enumerator = (IEnumerator) NewPage(this._ConsumerSystem.SelectedItems);
            try
            {
                while (enumerator.MoveNext())
                {
                    ListViewItem selectedItem = (ListViewItem) enumerator.Current;
                    // The "as string" cast means a row whose Tag is not a string adds a null entry
                    // to the list.
                    list.Add(selectedItem.Tag as string);
                }
            }
            finally
            {
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                    ValidatePage(disposable);
            }
            AccountObject dialog = new AccountObject();
            dialog.InterruptSystem(list);
            // Nothing is added when the dialog is cancelled or no picture was chosen in it. The
            // chosen picture is relabelled as the front cover before it is added, and it is
            // appended unless the roleSystem box is checked.
            if (dialog.ShowDialog() != DialogResult.OK || dialog.OrderSystem() == null)
                return;
            dialog.OrderSystem().TypeName = "Front Cover";
            this.FindInterceptor(dialog.OrderSystem());
        }

        /// <summary>
        /// Runs the picture lookup dialog for the loaded track data. It returns at once when
        /// m_MessageField is null. A result is only added when the dialog returns OK and the path
        /// it returns names an existing file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostInterceptor(SOURCE? setup)
        {
            if (this.m_MessageField == null)
                return;
            ParserTagListener parserTagListener = new ParserTagListener();
            parserTagListener.StartGlobal(this.RestartInterceptor());
            parserTagListener.SelectRules(setup);
            ParserTagListener dialog = parserTagListener;
            if (dialog.ShowDialog() != DialogResult.OK || !File.Exists(dialog.RunRules().OrderAccount()))
                return;
            this.EnableInterceptor(dialog.RunRules().OrderAccount());
        }

        /// <summary>
        /// Runs the tag lookup dialog and copies the fields chosen in the MapField settings into
        /// the editor boxes. Indexing the dictionary directly means each of the listed keys must be
        /// present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintInterceptor(SOURCE? def)
        {
            if (this.m_MessageField == null)
                return;
            CreatorListenerMock creatorListenerMock = new CreatorListenerMock();
            creatorListenerMock.LogoutObject(this.RestartInterceptor());
            creatorListenerMock.StartObject(def);
            CreatorListenerMock dialog = creatorListenerMock;
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            TokenSystemRole tokenSystemRole = dialog.RegisterField();
            // A null value leaves the box's current text untouched, so missing lookup fields do
            // not blank what the user already has.
            Action<ComboBox, object> iq = (Action<ComboBox, object>) ((field, val) =>
            {
                if (val == null)
                    return;
                field.Text = val.ToString();
            });
            Dictionary<string, bool> dictionary = TemplateComparatorImporter.MapField();
            if (dictionary["title"])
                iq(this.testsField, (object) tokenSystemRole.Title);
            if (dictionary["artist"])
                iq(this.publisherField, (object) tokenSystemRole.Artist);
            if (dictionary["album"])
                iq(this.configField, (object) tokenSystemRole.Album);
            if (dictionary["year"])
                iq(this.itemField, (object) tokenSystemRole.GetYear());
            if (dictionary["trackstr"])
                iq(this._FieldTag, (object) tokenSystemRole.Track);
            if (dictionary["discstr"])
                iq(this.interceptorTag, (object) tokenSystemRole.Disc);
            if (dictionary["genre"])
                iq(this.m_PropertyField, (object) tokenSystemRole.CompareComparator());
            if (dictionary["comment"])
                iq(this._AdvisorField, (object) tokenSystemRole.Comment);
            if (dictionary["lyrics"])
                iq(this.m_IdentifierField, (object) tokenSystemRole.GetLyric()?.FormatLyric());
            // The cover is only taken when it has a non-blank path to an existing file. It is
            // added with replace set, so it displaces the existing pictures.
            if (dictionary["picture"] && tokenSystemRole.GetCover() != null && (!string.IsNullOrWhiteSpace(tokenSystemRole.GetCover().OrderAccount()) && File.Exists(tokenSystemRole.GetCover().OrderAccount())))
                this.EnableInterceptor(tokenSystemRole.GetCover().OrderAccount(), true);
            // The follow-up step only runs when the year field is enabled and the lookup left the
            // year blank. It then runs a second SchemaMapper pass with progress shown on the
            // taskbar.
            if (!dictionary["year"] || !string.IsNullOrWhiteSpace(tokenSystemRole.GetYear()))
                return;
            SchemaMapper schemaMapper = new SchemaMapper(this.GetTaskbarProgress());
            schemaMapper.ReflectRules(MusicTagWinApp.Properties.Resources.CountMap());
            SchemaMapper form = schemaMapper;
            this.LoadCreatorInfo(form, tokenSystemRole);
            form.ConcatRules();
        }

        /// <summary>
        /// Toggles resizing of pictures on save and shows the target size as a square. For example,
        /// a limit of 500 shows "500x500", while toggling off shows "&lt;keep&gt;".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableInterceptor(object info, EventArgs selection)
        {
            this._WrapperField = !this._WrapperField;
            int pictureResolutionLimits = MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits;
            this._ExpressionField.Text = this._WrapperField ? string.Format("{0}x{1}", (object) pictureResolutionLimits, (object) pictureResolutionLimits) : "<keep>";
        }

        /// <summary>
        /// Removes the currently shown picture and goes back to the first one. With no pictures but
        /// a pending shared list, the list is dropped and resizing is switched off, so nothing is
        /// applied to the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckInterceptor(object ident, EventArgs caller)
        {
            List<ConfigDescriptorState.TestsRegistry> testsRegistryList = this.GetPictures();
            if (testsRegistryList != null && testsRegistryList.Any<ConfigDescriptorState.TestsRegistry>())
            {
                // RemoveAt has no try around it, so m_PictureIndex must be inside the list here.
                testsRegistryList.RemoveAt(this.m_PictureIndex);
                this.m_PictureIndex = 0;
            }
            else if (this.m_UtilsField != null)
            {
                this.m_UtilsField = (List<ConfigDescriptorState.TestsRegistry>) null;
                this._WrapperField = false;
            }
            this.ShowCurrentPicture();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareInterceptor(object item, EventArgs reg) => this.SetStub(true);

        /// <summary>
        /// Writes the current picture to a temporary "tempcover" file and opens it with
        /// Process.Start. Pictures without a MIME type or with a non-positive width or height are
        /// skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NewInterceptor(object last, EventArgs ord)
        {
            try
            {
                // A null m_MessageField, a missing "allpicturedata" entry or an index out of range
                // all throw here and are reported by the catch below.
                ConfigDescriptorState.TestsRegistry testsRegistry = (this.m_MessageField["allpicturedata"] as List<ConfigDescriptorState.TestsRegistry>)[this.m_PictureIndex];
                if (testsRegistry.MimeType == null || testsRegistry.Width <= 0 || testsRegistry.Height <= 0)
                    return;
                string publishContainer = DatabaseMapper.PublishContainer(testsRegistry.MimeType, "");
                string path = (string) CountPage(DatabaseMapper.CancelContainer(), "tempcover", publishContainer);
                File.WriteAllBytes(path, testsRegistry.Data);
                Process.Start(path);
            }
            catch (Exception ex)
            {
                DatabaseMapper.ReflectContainer(string.Format("{0}, {1}: {2}", MusicTagWinApp.Properties.Resources.DeleteDic(), MusicTagWinApp.Properties.Resources.RevertMap(), ex.Message));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadTagsClick(object init, EventArgs caller) => this.RefreshSelectedTags(true, true, true);

        /// <summary>
        /// Re-reads the tags of the files selected in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshSelectedTags(
          bool updateinit,
          bool usecfg,
          bool ignoretemplate,
          (string, bool)? cfg2 = null)
        {
            this.RefreshTags(this.GetSelectedFiles(), updateinit, usecfg, ignoretemplate, cfg2);
        }

        /// <summary>
        /// Creates a progress container only when outputrole is set and finishes it with
        /// CheckSystem after reading. The arguments are passed to ReadTagsIntoList in a different
        /// order than they arrive here, so check each position when changing either signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshTags(
          StateFieldInstance.MerchantGlobal[] param,
          bool ismap,
          bool outputrole,
          bool requirescaller2,
          (string, bool)? ord3 = null,
          bool isvar14 = false)
        {
            MerchantSystemContainer inputStyle = outputrole ? new MerchantSystemContainer(this.GetTaskbarProgress()) : (MerchantSystemContainer) null;
            this.ReadTagsIntoList(inputStyle, param, isvar14, ord3, ismap, requirescaller2);
            inputStyle?.CheckSystem();
        }

        /// <summary>
        /// ResolveDescriptor and WriteStub run before CreateDescriptor does its work under a
        /// taskbar progress container, which is closed by CheckSystem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupInterceptor(object v, EventArgs cont)
        {
            this.ResolveDescriptor();
            this.WriteStub();
            MerchantSystemContainer system = new MerchantSystemContainer(this.GetTaskbarProgress());
            this.CreateDescriptor(system);
            system.CheckSystem();
        }

        /// <summary>
        /// Copies the current column widths into each column's header info. Hidden columns have
        /// width 0, so for them the stored width is kept, and a stored width of 0 is replaced by
        /// the RateContainer default for 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StoreColumnWidths()
        {
            foreach (ColumnHeader column in (ListView.ColumnHeaderCollection) this._ConsumerSystem.Columns)
            {
                MusicTagWinApp.Common.SetterObject.ColumnHeaderInfo tag = column.Tag as MusicTagWinApp.Common.SetterObject.ColumnHeaderInfo;
                if (column.Width <= 0)
                {
                    if (tag.width == 0)
                        tag.width = DatabaseMapper.RateContainer(100f, false);
                }
                else
                    tag.width = column.Width;
            }
        }

        /// <summary>
        /// Applies the column chooser dialog to the list. Widths are saved first. The dialog is
        /// then shown, and nothing changes unless it returns OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstantiateInterceptor(object setup, EventArgs visitor)
        {
            this.StoreColumnWidths();
            MusicTagWinApp.Common.SetterObject setterObject = new MusicTagWinApp.Common.SetterObject();
            if (setterObject.ShowDialog() != DialogResult.OK)
                return;
            int num = 0;
            IEnumerator enumerator = (IEnumerator) EnablePage(setterObject.PrepareMapper());
            try
            {
                while (enumerator.MoveNext())
                {
                    ListViewItem listViewItem = (ListViewItem) enumerator.Current;
                    MusicTagWinApp.Common.SetterObject.ColumnHeaderInfo tag = listViewItem.Tag as MusicTagWinApp.Common.SetterObject.ColumnHeaderInfo;
                    // Checked rows get consecutive display positions from 0. An unchecked row
                    // records the position it would have taken. For example, with A checked, B
                    // unchecked and C checked, A gets 0, B records 1 and C gets 1.
                    if (listViewItem.Checked)
                        tag.displayIndex = num++;
                    else
                        tag.beforeHideDisplayIndex = num;
                    tag.isShow = listViewItem.Checked;
                }
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
            // Hidden columns are numbered after all shown ones. In the example above, B gets 2, so
            // the display indexes stay unique.
            foreach (MusicTagWinApp.Common.SetterObject.ColumnHeaderInfo key in MusicTagWinApp.Common.SetterObject.DisableMapper())
            {
                if (!key.isShow)
                    key.displayIndex = num++;
            }
            enumerator = (IEnumerator) this._ConsumerSystem.Columns.GetEnumerator();
            try
            {
                while (CallPage(enumerator))
                {
                    ColumnHeader current = (ColumnHeader) enumerator.Current;
                    MusicTagWinApp.Common.SetterObject.ColumnHeaderInfo tag = current.Tag as MusicTagWinApp.Common.SetterObject.ColumnHeaderInfo;
                    // Hidden columns are kept in the list with width 0, which is what
                    // StoreColumnWidths treats as hidden.
                    if (tag.isShow)
                        current.Width = tag.tempWidth;
                    else
                        current.Width = 0;
                    current.DisplayIndex = tag.displayIndex;
                }
            }
            finally
            {
                (enumerator as IDisposable)?.Dispose();
            }
            // The layout is saved to the application settings before the list is redrawn.
            MusicTagWinApp.Common.SetterObject.ConnectMapper();
            MusicTagWinApp.Properties.Settings.Default.Save();
            this._ConsumerSystem.Refresh();
        }

        /// <summary>
        /// Checks each picture in init against the size, resolution and format limits and
        /// recompresses it where needed, updating ConvertFailed on each picture object in place.
        /// With createb set, the fixed limits are used: 10240000 bytes, no resolution limit and
        /// "AUTO" format. Otherwise the limits come from the settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void QueryInterceptor(
          List<ConfigDescriptorState.TestsRegistry> init,
          bool createb)
        {
            StateFieldInstance.ExpressionWriter expressionWriter1 = new StateFieldInstance.ExpressionWriter();
            // The size setting is in KB, so a setting of 500 gives 512000 bytes.
            expressionWriter1._ParserRules = createb ? 10240000L : (long) (MusicTagWinApp.Properties.Settings.Default.PictureSizeLimitsKB * 1024);
            expressionWriter1.m_UtilsRules = createb ? 0 : MusicTagWinApp.Properties.Settings.Default.PictureResolutionLimits;
            expressionWriter1.m_WrapperRules = createb ? "AUTO" : MusicTagWinApp.Properties.Settings.Default.PictureFormatLimits;
            // A size limit of zero or less means no size limit.
            if (expressionWriter1._ParserRules <= 0L)
                expressionWriter1._ParserRules = long.MaxValue;
            foreach (ConfigDescriptorState.TestsRegistry testsRegistry in init)
            {
                StateFieldInstance.ItemDescriptorState itemDescriptorState1 = new StateFieldInstance.ItemDescriptorState();
                itemDescriptorState1.m_CallbackRules = expressionWriter1;
                itemDescriptorState1._StatusRules = testsRegistry;
                StateFieldInstance.ReaderGlobalAttribute global = new StateFieldInstance.ReaderGlobalAttribute();
                global.reponseRules = itemDescriptorState1;
                // ConvertFailed is reset before each picture, so a flag left over from an earlier
                // run never carries over.
                global.reponseRules._StatusRules.ConvertFailed = false;
                // A picture passes when its data is within the byte limit, its MIME type is
                // accepted and the format is either "AUTO" or the picture is already JPEG.
                global.serializerRules = global.reponseRules._StatusRules.Data.Length <= global.reponseRules.m_CallbackRules._ParserRules && ConfigDescriptorState.AcceptedMimeTypes().Contains<string>(global.reponseRules._StatusRules.MimeType) && (global.reponseRules.m_CallbackRules.m_WrapperRules == "AUTO" || global.reponseRules._StatusRules.MimeType == "image/jpeg");
                // Pictures are recompressed when they fail that check or when a resolution limit
                // is set. A picture that passes with no resolution limit is skipped and keeps
                // ConvertFailed false.
                if (!global.serializerRules || global.reponseRules.m_CallbackRules.m_UtilsRules != 0)
                {
                    global.issuerRules = null;
                    global._InvocationRules = new Func<long, bool>(global.ValidateSpecification);
                    global.m_ImporterRules = new Func<bool>(global.AssetSpecification);
                    global.writerRules = new Func<int, long, bool>(global.GetSpecification);
                    // Without a resolution limit, the eleven-step list is used. With one, the
                    // four-step list is used.
                    if (global.reponseRules.m_CallbackRules.m_UtilsRules == 0)
                    {
                        global._AttrRules = new Func<bool>[11]
                        {
              new Func<bool>(global.SortSpecification),
              new Func<bool>(global.CreateSpecification),
              new Func<bool>(global.TestSpecification),
              new Func<bool>(global.CancelSpecification),
              new Func<bool>(global.IncludeSpecification),
              new Func<bool>(global.InvokeSpecification),
              new Func<bool>(global.LogoutSpecification),
              new Func<bool>(global.ChangeSpecification),
              new Func<bool>(global.CountSpecification),
              new Func<bool>(global.StartSpecification),
              new Func<bool>(global.RevertSpecification)
                        };
                    }
                    else
                    {
                        global._AttrRules = new Func<bool>[4]
                        {
              new Func<bool>(global.PopBridge),
              new Func<bool>(global.SelectBridge),
              new Func<bool>(global.RegisterBridge),
              new Func<bool>(global.DeleteBridge)
                        };
                    }
                    try
                    {
                        Func<bool> func = new Func<bool>(global.CompareBridge);
                        // ConvertFailed ends up true when CompareBridge returns false.
                        global.reponseRules._StatusRules.ConvertFailed = !func();
                    }
                    catch (Exception ex)
                    {
                        global.reponseRules._StatusRules.ConvertFailed = true;
                        Console.WriteLine("compress picture fail: " + ex.Message);
                    }
                    finally
                    {
                        // issuerRules is set to null before the run, so only an object assigned
                        // during CompareBridge is disposed.
                        global.issuerRules?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the integer formed by the leading digits of value. For example, "12abc" gives 12
        /// and "abc" or "" gives -1. Digits too large for an int, such as "99999999999", give 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int DefineInterceptor(string value)
        {
            Match match = Regex.Match(value, "^\\d+");
            if (!match.Success)
                return -1;
            int result;
            if (!int.TryParse(match.Groups[0].Value, out result))
                return 0;
            return result;
        }
    }
}
