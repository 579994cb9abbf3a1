/*
 * Sets up the main form's controls at start-up: it fills the cover, lyric and combined-tag source
 * drop-downs, swaps in scaled images and sizes when the display scale is not 1, builds the
 * per-field selection buttons and navigation icons, restores the list filter from saved settings,
 * and wires each tag combo box to its label. Most sizes pass through
 * ValueItemComp.ConcatAuthentication so they follow the scale factor. State is shared through the
 * form's controls, Settings.Default and helpers such as GetSelButtons and GetTagComboBoxes.
 */
using FontAwesome;
using MusicTag.Composer;
using MusicTag.Dispatcher;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MusicTag.Readers
{
    internal partial class StateAuthenticationReader : Form
    {
        #region InitializeComponent

        private void CustomizeItem()
        {
            #region

            // The chained assignment gives the tray icon and the form's own icon the same image.
            notifyIcon.Icon = Icon = Resources.CompareTag();

            #endregion

            #region

            // Each source is added twice, once to the menu bar entry and once to the toolbar split
            // button, and both entries share one click handler.
            foreach (var item in ObserverItem.FindOrder())
            {
                ToolStripMenuItem tsmi = this.picSrcToolStripMenuItem.DropDownItems.Add(WatcherAuthenticationDispatcher.ChangeProducer(item.Src)) as ToolStripMenuItem;
                // The menu entry carries the raw Src as its Tag, while the split button entry at
                // the next Add carries GetSourceKey(item), so the shared handler receives a
                // different Tag depending on which control was clicked.
                tsmi.Tag = item.Src;
                tsmi.Click += this.SaveCoverToolStripMenuItem_Click;

                ToolStripMenuItem tsmi1 = this.saveCoverToolStripSplitButton.DropDownItems.Add(WatcherAuthenticationDispatcher.ChangeProducer(item.Src)) as ToolStripMenuItem;
                tsmi1.Tag = GetSourceKey(item);
                tsmi1.Click += this.SaveCoverToolStripMenuItem_Click;
            }

            // Lyric sources follow the same two-entry pattern as the cover sources above, with the
            // lyric handler.
            foreach (var item in AlgoItem.RunProducer())
            {
                ToolStripMenuItem tsmi1 = this.lyricSrcToolStripMenuItem.DropDownItems.Add(WatcherAuthenticationDispatcher.ChangeProducer(item.Src)) as ToolStripMenuItem;
                tsmi1.Tag = item.Src;
                tsmi1.Click += this.LyricSrcToolStripMenuItem_Click;

                ToolStripMenuItem tsmi2 = this.lyricSrcToolStripSplitButton.DropDownItems.Add(WatcherAuthenticationDispatcher.ChangeProducer(item.Src)) as ToolStripMenuItem;
                tsmi2.Tag = GetSourceKey(item);
                tsmi2.Click += this.LyricSrcToolStripMenuItem_Click;
            }

            // Combined-tag sources also get a menu entry tagged with Src and a split button entry
            // tagged with GetSourceKey.
            foreach (var item in QueueAuthenticationDispatcher.LoginExpression())
            {
                ToolStripMenuItem tsmi = this.combTagsSrcToolStripMenuItem.DropDownItems.Add(WatcherAuthenticationDispatcher.ChangeProducer(item.Src)) as ToolStripMenuItem;
                tsmi.Tag = item.Src;
                tsmi.Click += this.CombTagsSrcToolStripMenuItem_Click;

                ToolStripMenuItem tsmi1 = this.combTagsSrcToolStripSplitButton.DropDownItems.Add(WatcherAuthenticationDispatcher.ChangeProducer(item.Src)) as ToolStripMenuItem;
                tsmi1.Tag = GetSourceKey(item);
                tsmi1.Click += this.CombTagsSrcToolStripMenuItem_Click;
            }

            // The batch edit toolbar button reuses the menu item's handler, so both run the same
            // code.
            this.batchEditTagsToolStripButton.Click += this.BatchEditTagsToolStripMenuItem_Click;

            #endregion
        }

        private void ChangeItem()
        {
            // When the scale factor is exactly 1 the designer's images and sizes are kept and
            // nothing below runs.
            if (GetScaleFactor() == 1f) return;

            //
            // toolStrip
            //
            chgDirToolStripMenuItem.Image = newToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("chgDirToolStripMenuItem_Image", true);

            // Each pair of menu item and toolbar button shares one image, loaded once by key with
            // the flag set to true.
            addDirToolStripMenuItem.Image = addDirToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("addDirsToolStripMenuItem_Image", true);

            manageDirsToolStripMenuItem.Image = manageDirsToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("manageDirsToolStripMenuItem_Image", true);

            saveToolStripMenuItem.Image = saveToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("saveToolStripMenuItem_Image", true);

            removeTagToolStripMenuItem.Image = removeTagToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("removeTagToolStripMenuItem_Image", true);
            undoToolStripMenuItem.Image = undoToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("undoToolStripMenuItem_Image", true);

            lyricSrcToolStripMenuItem.Image = lyricSrcToolStripSplitButton.Image
                    = ValueItemComp.ConnectAuthentication("lyricSrcToolStripMenuItem_Image", true);

            combTagsSrcToolStripMenuItem.Image = combTagsSrcToolStripSplitButton.Image
                    = ValueItemComp.ConnectAuthentication("combTagsSrcToolStripMenuItem_Image", true);

            batchAutoMatchTagsToolStripMenuItem.Image = batchAutoMatchTagsToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("batchAutoMatchTagsToolStripButton_Image", true);

            batchExtractCoverToolStripMenuItem.Image = batchExtractCoverToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("batchExtractCoverToolStripButton_Image", true);

            batchSaveAsLrcFileToolStripMenuItem.Image = batchSaveAsLrcFileToolStripSplitButton.Image
                    = ValueItemComp.ConnectAuthentication("batchSaveAsLrcFileToolStripSplitButton_Image", true);

            // The same "chschtToolStripMenuItem_Image" key is loaded again further down for the
            // second menu item and tsddbChsCht, in a separate call.
            chschtToolStripMenuItem.Image = this.chschtToolStripDropDownButton.Image
                    = ValueItemComp.ConnectAuthentication("chschtToolStripMenuItem_Image", true);

            batchFilenameRelToolStripMenuItem.Image = batchFilenameRelToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("batchFilenameRelToolStripButton_Image", true);

            optionsToolStripMenuItem.Image = this.optionsToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("optionsToolStripMenuItem_Image", true);

            //
            // menuStrip
            //
            exitToolStripMenuItem.Image
                    = ValueItemComp.ConnectAuthentication("exitToolStripMenuItem_Image", true);

            this.selallfilesToolStripMenuItem.Image = this.selallButton.Image
                    = ValueItemComp.ConnectAuthentication("selallfilesToolStripMenuItem_Image", true);

            unselectAllToolStripMenuItem.Image = unselectallButton.Image
                    = ValueItemComp.ConnectAuthentication("unselectAllToolStripMenuItem_Image", true);

            refreshToolStripMenuItem.Image = refreshToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("refreshToolStripMenuItem_Image", true);

            picSrcToolStripMenuItem.Image = saveCoverToolStripSplitButton.Image
                    = ValueItemComp.ConnectAuthentication("picSrcToolStripMenuItem_Image", true);

            readTagsToolStripMenuItem.Image = readTagsToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("readTagsToolStripMenuItem_Image", true);
            // The character set menu item shares its image with reloadToolStripButton.
            characterSetToolStripMenuItem.Image = reloadToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("characterSetToolStripMenuItem_Image", true);

            chschtToolStripMenuItem2.Image = tsddbChsCht.Image
                    = ValueItemComp.ConnectAuthentication("chschtToolStripMenuItem_Image", true);

            tagsHistoryToolStripMenuItem.Image = tagHistoryToolStripButton.Image
                    = ValueItemComp.ConnectAuthentication("tagsHistoryToolStripMenuItem_Image", true);

            // All four strips get one scaled ImageScalingSize based on 16 units, so their icons
            // stay the same size as each other.
            menuStrip.ImageScalingSize = toolStrip.ImageScalingSize = listContextMenuStrip.ImageScalingSize = itemContextMenuStrip.ImageScalingSize
                    = new Size(ValueItemComp.ConcatAuthentication(16f), ValueItemComp.ConcatAuthentication(16f));

            //
            // list types
            //
            IEnumerator e1 = toolStrip.Items.GetEnumerator();
            // Turning off AutoSize lets the fixed scaled sizes below take effect; items of other
            // kinds, such as text boxes or drop-down buttons, lose AutoSize but keep their current
            // size.
            while (e1.MoveNext())
            {
                ToolStripItem ti = e1.Current as ToolStripItem;
                ti.AutoSize = false;

                // ToolStripSplitButton does not derive from ToolStripButton, so the split button
                // case is still reached by this if/else chain.
                if (ti is ToolStripButton)
                {
                    (ti as ToolStripButton).Size = new System.Drawing.Size(ValueItemComp.ConcatAuthentication(23f), ValueItemComp.ConcatAuthentication(22f));
                }
                else if (ti is ToolStripSeparator)
                {
                    (ti as ToolStripSeparator).Size = new System.Drawing.Size(ValueItemComp.ConcatAuthentication(6f), ValueItemComp.ConcatAuthentication(25f));
                }
                else if (ti is ToolStripSplitButton)
                {
                    (ti as ToolStripSplitButton).Size = new System.Drawing.Size(ValueItemComp.ConcatAuthentication(32f), ValueItemComp.ConcatAuthentication(22f));
                    (ti as ToolStripSplitButton).DropDownButtonWidth = ValueItemComp.ConcatAuthentication(11f);
                }
            }
        }

        private void UpdateItem()
        {
            #region Others

            // The left panel's minimum width is 320 units after scaling.
            contextSplitContainer.Panel1MinSize = ValueItemComp.ConcatAuthentication( 320f );

            #endregion

            #region Para
            // The font is loaded from a path formed by appending "font" to the string returned by
            // StartAuthentication, and this must happen before any AsImage call below.
            LoadFontAwesome( ValueItemComp.StartAuthentication() + "font" );
            // Setting the default size first means every icon made afterwards in this method is
            // drawn at the scaled size of 18.
            FontAwesome.DefaultProperties.Size = ValueItemComp.ConcatAuthentication( 18f );
            FontAwesome.DefaultProperties.ShowBorder = false;
            // This single wrench image is assigned to every selection button.
            Image ss = FontAwesome.Type.Wrench.AsImage();

            #endregion

            #region Buttons

            // These panels are used only to attach the shared SizeChanged handler further down.
            var _textboxes = new FlowLayoutPanel[]{
                titleFlowLayoutPanel , artistFlowLayoutPanel , albumFlowLayoutPanel , yearFlowLayoutPanel , trackstrFlowLayoutPanel , discstrFlowLayoutPanel ,
            genreFlowLayoutPanel , albumartistFlowLayoutPanel , composerFlowLayoutPanel , lyricistFlowLayoutPanel , commentFlowLayoutPanel };
            var _comboboxes = new ComboBox[]{ titleComboBox , artistComboBox , albumComboBox , yearComboBox , trackstrComboBox ,
            discstrComboBox , genreComboBox , albumartistComboBox , composerComboBox , lyricistComboBox , commentComboBox };
            // Union keeps first-seen order and drops duplicates, so this yields the 11 field combo
            // boxes followed by lyricsComboBox, twelve in all, matching the twelve selection
            // buttons.
            var tt = _comboboxes.Union( new ComboBox[]{ lyricsComboBox } ).GetEnumerator();

            SetSelButtons( new Button[]{ m_sel_0_Button , m_sel_1_Button , m_sel_2_Button , m_sel_3_Button , m_sel_4_Button , m_sel_5_Button ,
            m_sel_6_Button , m_sel_7_Button , m_sel_8_Button , m_sel_9_Button , m_sel_10_Button , m_sel_11_Button } );

            // The enumerator advances once per button, so the buttons pair with combo boxes by
            // position: m_sel_0 with titleComboBox, up to m_sel_11 with lyricsComboBox; this holds
            // only if GetSelButtons returns them in the order passed to SetSelButtons.
            foreach ( var item in GetSelButtons() )
            {
                tt.MoveNext();
                item.Image = ss;
                item.Text = "";
                item.Click += selButton_Click;

                //
                // Tag;
                //
                item.Tag = GetTagComboBoxes().First( _t => _t.Value == tt.Current ).Key;
            }

            #endregion

            #region splitContainer alternative

            // Every field panel feeds the same textboxs_SizeChanged handler.
            for ( int i = 0; i < _textboxes.Length; i++ )
            {
                _textboxes[ i ].SizeChanged += textboxs_SizeChanged;
            }

            pic_layoutTablePanel.SizeChanged += pic_layoutTablePanel_SizeChanged;

            #endregion

            #region Navigation

            // These three icons also use the scaled default size set earlier, and their text is
            // cleared so only the icon shows.
            previousButton.Image = FontAwesome.Type.AngleLeft.AsImage();
            nextButton.Image = FontAwesome.Type.AngleRight.AsImage();
            editButton.Image = FontAwesome.Type.PencilSquareO.AsImage();
            previousButton.Text = nextButton.Text = editButton.Text = "";

            // The placeholder cover is requested at a scaled 96 by 96, and CenterImage shows it at
            // that size instead of stretching it.
            coverPictureBox.Image = ValueItemComp.CalculateAuthentication("no_cover", new System.Drawing.Size(ValueItemComp.ConcatAuthentication(96f), ValueItemComp.ConcatAuthentication(96f)));
            coverPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;

            // The overwrite option is restored from the saved setting.
            overwritePictureCheckBox.Checked = Settings.Default.OverwritePictureboxPicture;

            #endregion
        }

        private void AssetItem()
        {
            #region AutoMatchTags 

            var items = filterTypeToolStripDropDownButton.DropDownItems;
            // "any" comes first, and Union drops it from GetFilterTypes if it appears there too,
            // so it is listed once.
            foreach ( var type in new string[]{ "any" }.Union( GetFilterTypes() ) )
            {
                var tsmi = new ToolStripMenuItem() { Tag = type, Text = Resources.ResolveTag.GetString( type ) };
                // The lambda captures the loop variable, which is a new variable on each pass of a
                // C# foreach, so each entry passes its own type.
                tsmi.Click += ( s, e ) => FilterTypeItem_Click( type );
                items.Add( tsmi );
            }

            // The saved filter type and keyword are read here and checked before use.
            string filterType = Settings.Default.FilterListViewType;
            string aa = Settings.Default.FilterListViewKeyword;
            // An invalid saved type falls back to the Tag of the first drop-down entry, which is
            // "any" when the list held no items before the loop above.
            if ( IsInvalidFilterType( filterType ) )
            {
                filterType = items[ 0 ].Tag as string;
            }

            filterTypeToolStripDropDownButton.Tag = filterType;
            filterTypeToolStripDropDownButton.Text = Resources.ResolveTag.GetString( filterType );
            // The entry whose Tag equals the chosen type is marked as checked; First throws if no
            // entry matches.
            items.Cast<ToolStripMenuItem>().First( _t => _t.Tag as string == filterType ).Checked = true;

            filterKeywordToolStripTextBox.Text = aa;
            // The drop-down and the keyword box get scaled widths of 100 and 190.
            filterTypeToolStripDropDownButton.Width = ValueItemComp.ConcatAuthentication( 100f );
            filterKeywordBox.Width = ValueItemComp.ConcatAuthentication( 190f );
            #endregion

        }

        private void InsertItem()
        {
            // The same setup runs for each of the twelve tag fields, passing its name, combo box
            // and label.
            var rrr = new Action<string, ComboBox, Label>( InitTagLabel );
            rrr( "title", titleComboBox, titleLabel );
            rrr( "artist", artistComboBox, artistLabel );
            rrr( "album", albumComboBox, albumLabel );
            rrr( "year", yearComboBox, yearLabel );
            rrr( "trackstr", trackstrComboBox, trackstrLabel );
            rrr( "discstr", discstrComboBox, discstrLabel );
            rrr( "genre", genreComboBox, genreLabel );
            rrr( "albumartist", albumartistComboBox, albumartistLabel );
            rrr( "composer", composerComboBox, composerLabel );
            rrr( "lyricist", lyricistComboBox, lyricistLabel );
            rrr( "comment", commentComboBox, commentLabel );
            rrr( "lyrics", lyricsComboBox, lyricsLabel );
        }

        #endregion
    }
}
