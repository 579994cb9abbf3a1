namespace MusicTag.Rules
{
    internal partial class WrapperAuthenticationRule : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WrapperAuthenticationRule));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chgDirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addDirsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageDirsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeTagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.readTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.characterSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chschtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chtToChsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.chsToChtToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tagsHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selallfilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.invertSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customColToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tagSrcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.picSrcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultPicSrcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lyricSrcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultLyricSrcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.combTagsSrcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultCombTagsSrcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchAutoMatchTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchLyricToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchReformatTimetagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchRemoveTimetagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchDeleteLinesOfBlankTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchDeleteHeadTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchSaveAsLrcFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchImportLrcFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchExtractCoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchFilenameRelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchChschtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchTagsChtToChsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchTagsChsToChtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchFilenameChtToChsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchFilenameChsToChtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.langenglishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.langchsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.langchtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkNewVerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.musicTagWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.chgDirToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.addDirsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.manageDirsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.removeTagToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.undoToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.readTagsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.characterSetToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.chschtToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.chtToChsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chsToChtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tagsHistoryToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.selallfilesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.unselectAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.picSrcToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.lyricSrcToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.combTagsSrcToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.batchAutoMatchTagsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.batchSaveAsLrcFileToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.batchReformatTimetagToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchRemoveTimetagToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchDeleteLinesOfBlankTextToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchDeleteHeadTagsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchImportLrcFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchExtractCoverToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.batchChschtToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.batchTagsChtToChsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchTagsChsToChtToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchFilenameChtToChsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchFilenameChsToChtToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.batchFilenameRelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pictureBoxContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addCoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chooseLocalFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchFromWebToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chooseFromFileTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openCoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.extractCoverToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.coverTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnETitle = new System.Windows.Forms.Button();
            this.btnEArtist = new System.Windows.Forms.Button();
            this.btnEAlbum = new System.Windows.Forms.Button();
            this.btnEYear = new System.Windows.Forms.Button();
            this.btnETrack = new System.Windows.Forms.Button();
            this.btnEDisc = new System.Windows.Forms.Button();
            this.btnEGenre = new System.Windows.Forms.Button();
            this.btnEAlbumartist = new System.Windows.Forms.Button();
            this.btnEComposer = new System.Windows.Forms.Button();
            this.btnELyricist = new System.Windows.Forms.Button();
            this.btnEComment = new System.Windows.Forms.Button();
            this.btnLyric = new System.Windows.Forms.Button();
            this.btnELyric = new System.Windows.Forms.Button();
            this.cbOverwritePicture = new System.Windows.Forms.CheckBox();
            this.listViewColumnContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.customColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewItemContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeTagToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.readTagsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.characterSetToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tagsHistoryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.renameFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeItemToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openDirectoryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.timer4 = new System.Windows.Forms.Timer(this.components);
            this.timer5 = new System.Windows.Forms.Timer(this.components);
            this.splitContainer1 = new MusicTag.Objects.ExpressionSerializerObject();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.panelTitle = new System.Windows.Forms.FlowLayoutPanel();
            this.cbTitle = new System.Windows.Forms.ComboBox();
            this.lblArtist = new System.Windows.Forms.Label();
            this.panelArtist = new System.Windows.Forms.FlowLayoutPanel();
            this.cbArtist = new System.Windows.Forms.ComboBox();
            this.lblAlbum = new System.Windows.Forms.Label();
            this.panelAlbum = new System.Windows.Forms.FlowLayoutPanel();
            this.cbAlbum = new System.Windows.Forms.ComboBox();
            this.lblYear = new System.Windows.Forms.Label();
            this.panelYear = new System.Windows.Forms.FlowLayoutPanel();
            this.cbYear = new System.Windows.Forms.ComboBox();
            this.panelTrackDisc = new System.Windows.Forms.FlowLayoutPanel();
            this.panelTrack1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTrack = new System.Windows.Forms.Label();
            this.panelTrack = new System.Windows.Forms.FlowLayoutPanel();
            this.cbTrack = new System.Windows.Forms.ComboBox();
            this.panelDisc1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblDisc = new System.Windows.Forms.Label();
            this.panelDisc = new System.Windows.Forms.FlowLayoutPanel();
            this.cbDisc = new System.Windows.Forms.ComboBox();
            this.lblGenre = new System.Windows.Forms.Label();
            this.panelGenre = new System.Windows.Forms.FlowLayoutPanel();
            this.cbGenre = new System.Windows.Forms.ComboBox();
            this.lblAlbumartist = new System.Windows.Forms.Label();
            this.panelAlbumartist = new System.Windows.Forms.FlowLayoutPanel();
            this.cbAlbumartist = new System.Windows.Forms.ComboBox();
            this.lblComposer = new System.Windows.Forms.Label();
            this.panelComposer = new System.Windows.Forms.FlowLayoutPanel();
            this.cbComposer = new System.Windows.Forms.ComboBox();
            this.lblLyricist = new System.Windows.Forms.Label();
            this.panelLyricist = new System.Windows.Forms.FlowLayoutPanel();
            this.cbLyricist = new System.Windows.Forms.ComboBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.panelComment = new System.Windows.Forms.FlowLayoutPanel();
            this.cbComment = new System.Windows.Forms.ComboBox();
            this.lblLyric = new System.Windows.Forms.Label();
            this.panelLyric = new System.Windows.Forms.FlowLayoutPanel();
            this.cbLyric = new System.Windows.Forms.ComboBox();
            this.panelPicture = new System.Windows.Forms.FlowLayoutPanel();
            this.picBoxPicture = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblPicMimeType = new System.Windows.Forms.Label();
            this.lblPicRatio = new System.Windows.Forms.Label();
            this.lblPicSize = new System.Windows.Forms.Label();
            this.lblPicType = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnPrePic = new System.Windows.Forms.Button();
            this.lblPicIdx = new System.Windows.Forms.Label();
            this.btnNextPic = new System.Windows.Forms.Button();
            this.panelDummy = new System.Windows.Forms.Panel();
            this.listView1 = new MusicTagWinApp.Containers.Utils();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.filterToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.filterToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.filterToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.seledFilesToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.allFilesToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pictureBoxContextMenuStrip.SuspendLayout();
            this.listViewColumnContextMenuStrip.SuspendLayout();
            this.listViewItemContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.panelArtist.SuspendLayout();
            this.panelAlbum.SuspendLayout();
            this.panelYear.SuspendLayout();
            this.panelTrackDisc.SuspendLayout();
            this.panelTrack1.SuspendLayout();
            this.panelTrack.SuspendLayout();
            this.panelDisc1.SuspendLayout();
            this.panelDisc.SuspendLayout();
            this.panelGenre.SuspendLayout();
            this.panelAlbumartist.SuspendLayout();
            this.panelComposer.SuspendLayout();
            this.panelLyricist.SuspendLayout();
            this.panelComment.SuspendLayout();
            this.panelLyric.SuspendLayout();
            this.panelPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPicture)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.tagSrcToolStripMenuItem,
            this.batchToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1589, 25);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chgDirToolStripMenuItem,
            this.addDirsToolStripMenuItem,
            this.manageDirsToolStripMenuItem,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.removeTagToolStripMenuItem,
            this.readTagsToolStripMenuItem,
            this.characterSetToolStripMenuItem,
            this.chschtToolStripMenuItem,
            this.tagsHistoryToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(39, 21);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // chgDirToolStripMenuItem
            // 
            this.chgDirToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
            this.chgDirToolStripMenuItem.Name = "chgDirToolStripMenuItem";
            this.chgDirToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.chgDirToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.chgDirToolStripMenuItem.Text = "Change &directory";
            this.chgDirToolStripMenuItem.Click += new System.EventHandler(this.ChgDirToolStripButtonClick);
            // 
            // addDirsToolStripMenuItem
            // 
            this.addDirsToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
            this.addDirsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addDirsToolStripMenuItem.Name = "addDirsToolStripMenuItem";
            this.addDirsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.addDirsToolStripMenuItem.Text = "&Add directory";
            this.addDirsToolStripMenuItem.Click += new System.EventHandler(this.AddDirsToolStripButtonClick);
            // 
            // manageDirsToolStripMenuItem
            // 
            this.manageDirsToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
            this.manageDirsToolStripMenuItem.Name = "manageDirsToolStripMenuItem";
            this.manageDirsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.manageDirsToolStripMenuItem.Text = "&Manage directorys";
            this.manageDirsToolStripMenuItem.Click += new System.EventHandler(this.ManageDirsToolStripButtonClick);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(219, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Enabled = false;
            this.saveToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.saveToolStripMenuItem_Image;
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.saveToolStripMenuItem.Text = "&Save tags";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripButtonClick);
            // 
            // removeTagToolStripMenuItem
            // 
            this.removeTagToolStripMenuItem.Enabled = false;
            this.removeTagToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
            this.removeTagToolStripMenuItem.Name = "removeTagToolStripMenuItem";
            this.removeTagToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.removeTagToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.removeTagToolStripMenuItem.Text = "&Remove tags";
            this.removeTagToolStripMenuItem.Click += new System.EventHandler(this.RemoveToolStripButtonClick);
            // 
            // readTagsToolStripMenuItem
            // 
            this.readTagsToolStripMenuItem.Enabled = false;
            this.readTagsToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
            this.readTagsToolStripMenuItem.Name = "readTagsToolStripMenuItem";
            this.readTagsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.readTagsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.readTagsToolStripMenuItem.Text = "Read &tags";
            this.readTagsToolStripMenuItem.Click += new System.EventHandler(this.ReadToolStripButtonClick);
            // 
            // characterSetToolStripMenuItem
            // 
            this.characterSetToolStripMenuItem.Enabled = false;
            this.characterSetToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
            this.characterSetToolStripMenuItem.Name = "characterSetToolStripMenuItem";
            this.characterSetToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.characterSetToolStripMenuItem.Text = "&Character Set";
            this.characterSetToolStripMenuItem.Click += new System.EventHandler(this.CharacterSetToolStripMenuItemClick);
            // 
            // chschtToolStripMenuItem
            // 
            this.chschtToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chtToChsToolStripMenuItem1,
            this.chsToChtToolStripMenuItem1});
            this.chschtToolStripMenuItem.Enabled = false;
            this.chschtToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("chschtToolStripMenuItem.Image")));
            this.chschtToolStripMenuItem.Name = "chschtToolStripMenuItem";
            this.chschtToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.chschtToolStripMenuItem.Text = "CHS and CHT c&onversion";
            this.chschtToolStripMenuItem.Visible = false;
            // 
            // chtToChsToolStripMenuItem1
            // 
            this.chtToChsToolStripMenuItem1.Name = "chtToChsToolStripMenuItem1";
            this.chtToChsToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.chtToChsToolStripMenuItem1.Text = "CHT to CHS";
            this.chtToChsToolStripMenuItem1.Click += new System.EventHandler(this.ChtToChsToolStripMenuItemClick);
            // 
            // chsToChtToolStripMenuItem1
            // 
            this.chsToChtToolStripMenuItem1.Name = "chsToChtToolStripMenuItem1";
            this.chsToChtToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.chsToChtToolStripMenuItem1.Text = "CHS to CHT";
            this.chsToChtToolStripMenuItem1.Click += new System.EventHandler(this.ChsToChtToolStripMenuItemClick);
            // 
            // tagsHistoryToolStripMenuItem
            // 
            this.tagsHistoryToolStripMenuItem.Enabled = false;
            this.tagsHistoryToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
            this.tagsHistoryToolStripMenuItem.Name = "tagsHistoryToolStripMenuItem";
            this.tagsHistoryToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.tagsHistoryToolStripMenuItem.Text = "Tags &History";
            this.tagsHistoryToolStripMenuItem.Click += new System.EventHandler(this.TagsHistoryToolStripMenuItemClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(219, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.exitToolStripMenuItem_Image;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitButtonClick);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selallfilesToolStripMenuItem,
            this.unselectAllToolStripMenuItem,
            this.invertSelectToolStripMenuItem,
            this.toolStripSeparator2,
            this.undoToolStripMenuItem,
            this.renameFileToolStripMenuItem,
            this.removeItemToolStripMenuItem,
            this.removeFileToolStripMenuItem,
            this.openDirectoryToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(42, 21);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // selallfilesToolStripMenuItem
            // 
            this.selallfilesToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.selallfilesToolStripMenuItem_Image;
            this.selallfilesToolStripMenuItem.Name = "selallfilesToolStripMenuItem";
            this.selallfilesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selallfilesToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.selallfilesToolStripMenuItem.Text = "Select all";
            this.selallfilesToolStripMenuItem.Click += new System.EventHandler(this.SelAllFilesToolStripMenuItemClick);
            // 
            // unselectAllToolStripMenuItem
            // 
            this.unselectAllToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
            this.unselectAllToolStripMenuItem.Name = "unselectAllToolStripMenuItem";
            this.unselectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.unselectAllToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.unselectAllToolStripMenuItem.Text = "&Unselect all";
            this.unselectAllToolStripMenuItem.Click += new System.EventHandler(this.UnselectAllToolStripMenuItemClick);
            // 
            // invertSelectToolStripMenuItem
            // 
            this.invertSelectToolStripMenuItem.Name = "invertSelectToolStripMenuItem";
            this.invertSelectToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
            | System.Windows.Forms.Keys.A)));
            this.invertSelectToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.invertSelectToolStripMenuItem.Text = "&Invert selection";
            this.invertSelectToolStripMenuItem.Click += new System.EventHandler(this.InvertSelToolStripMenuItemClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(240, 6);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Enabled = false;
            this.undoToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.undoToolStripMenuItem.Text = "Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.UndoEditClick);
            // 
            // renameFileToolStripMenuItem
            // 
            this.renameFileToolStripMenuItem.Enabled = false;
            this.renameFileToolStripMenuItem.Name = "renameFileToolStripMenuItem";
            this.renameFileToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.renameFileToolStripMenuItem.Text = "Rename";
            this.renameFileToolStripMenuItem.Click += new System.EventHandler(this.RenameFileToolStripMenuItemClick);
            // 
            // removeItemToolStripMenuItem
            // 
            this.removeItemToolStripMenuItem.Enabled = false;
            this.removeItemToolStripMenuItem.Name = "removeItemToolStripMenuItem";
            this.removeItemToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.removeItemToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.removeItemToolStripMenuItem.Text = "&Remove items";
            this.removeItemToolStripMenuItem.Click += new System.EventHandler(this.RemoveItemToolStripMenuItemClick);
            // 
            // removeFileToolStripMenuItem
            // 
            this.removeFileToolStripMenuItem.Enabled = false;
            this.removeFileToolStripMenuItem.Name = "removeFileToolStripMenuItem";
            this.removeFileToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.removeFileToolStripMenuItem.Text = "Remove &files";
            this.removeFileToolStripMenuItem.Click += new System.EventHandler(this.RemoveButtonClick);
            // 
            // openDirectoryToolStripMenuItem
            // 
            this.openDirectoryToolStripMenuItem.Enabled = false;
            this.openDirectoryToolStripMenuItem.Name = "openDirectoryToolStripMenuItem";
            this.openDirectoryToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.openDirectoryToolStripMenuItem.Text = "&Open directory";
            this.openDirectoryToolStripMenuItem.Click += new System.EventHandler(this.OpenDirectoryButtonClick);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.customColToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.refreshToolStripMenuItem.Text = "&Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.RefreshToolStripButtonClick);
            // 
            // customColToolStripMenuItem
            // 
            this.customColToolStripMenuItem.Name = "customColToolStripMenuItem";
            this.customColToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.customColToolStripMenuItem.Text = "&Customize columns";
            this.customColToolStripMenuItem.Click += new System.EventHandler(this.ShowCustomColumns);
            // 
            // tagSrcToolStripMenuItem
            // 
            this.tagSrcToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.picSrcToolStripMenuItem,
            this.lyricSrcToolStripMenuItem,
            this.combTagsSrcToolStripMenuItem});
            this.tagSrcToolStripMenuItem.Enabled = false;
            this.tagSrcToolStripMenuItem.Name = "tagSrcToolStripMenuItem";
            this.tagSrcToolStripMenuItem.Size = new System.Drawing.Size(92, 21);
            this.tagSrcToolStripMenuItem.Text = "Tag &Sources";
            // 
            // picSrcToolStripMenuItem
            // 
            this.picSrcToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultPicSrcToolStripMenuItem});
            this.picSrcToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
            this.picSrcToolStripMenuItem.Name = "picSrcToolStripMenuItem";
            this.picSrcToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.picSrcToolStripMenuItem.Text = "&Picture";
            // 
            // defaultPicSrcToolStripMenuItem
            // 
            this.defaultPicSrcToolStripMenuItem.Name = "defaultPicSrcToolStripMenuItem";
            this.defaultPicSrcToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.defaultPicSrcToolStripMenuItem.Text = "Default";
            this.defaultPicSrcToolStripMenuItem.Click += new System.EventHandler(this.PicSrcMenuItemClick);
            // 
            // lyricSrcToolStripMenuItem
            // 
            this.lyricSrcToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultLyricSrcToolStripMenuItem});
            this.lyricSrcToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
            this.lyricSrcToolStripMenuItem.Name = "lyricSrcToolStripMenuItem";
            this.lyricSrcToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.lyricSrcToolStripMenuItem.Text = "&Lyric";
            // 
            // defaultLyricSrcToolStripMenuItem
            // 
            this.defaultLyricSrcToolStripMenuItem.Name = "defaultLyricSrcToolStripMenuItem";
            this.defaultLyricSrcToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.defaultLyricSrcToolStripMenuItem.Text = "Default";
            this.defaultLyricSrcToolStripMenuItem.Click += new System.EventHandler(this.LyricSrcMenuItemClick);
            // 
            // combTagsSrcToolStripMenuItem
            // 
            this.combTagsSrcToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.defaultCombTagsSrcToolStripMenuItem});
            this.combTagsSrcToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
            this.combTagsSrcToolStripMenuItem.Name = "combTagsSrcToolStripMenuItem";
            this.combTagsSrcToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.combTagsSrcToolStripMenuItem.Text = "&Combination";
            // 
            // defaultCombTagsSrcToolStripMenuItem
            // 
            this.defaultCombTagsSrcToolStripMenuItem.Name = "defaultCombTagsSrcToolStripMenuItem";
            this.defaultCombTagsSrcToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.defaultCombTagsSrcToolStripMenuItem.Text = "Default";
            this.defaultCombTagsSrcToolStripMenuItem.Click += new System.EventHandler(this.CombTagsSrcMenuItemClick);
            // 
            // batchToolStripMenuItem
            // 
            this.batchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchAutoMatchTagsToolStripMenuItem,
            this.batchLyricToolStripMenuItem,
            this.batchExtractCoverToolStripMenuItem,
            this.batchFilenameRelToolStripMenuItem,
            this.batchChschtToolStripMenuItem});
            this.batchToolStripMenuItem.Enabled = false;
            this.batchToolStripMenuItem.Name = "batchToolStripMenuItem";
            this.batchToolStripMenuItem.Size = new System.Drawing.Size(52, 21);
            this.batchToolStripMenuItem.Text = "&Batch";
            // 
            // batchAutoMatchTagsToolStripMenuItem
            // 
            this.batchAutoMatchTagsToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
            this.batchAutoMatchTagsToolStripMenuItem.Name = "batchAutoMatchTagsToolStripMenuItem";
            this.batchAutoMatchTagsToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.batchAutoMatchTagsToolStripMenuItem.Text = "&Auto match tags";
            this.batchAutoMatchTagsToolStripMenuItem.Click += new System.EventHandler(this.AutoMatchTagsToolStripButtonClick);
            // 
            // batchLyricToolStripMenuItem
            // 
            this.batchLyricToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchReformatTimetagToolStripMenuItem,
            this.batchRemoveTimetagToolStripMenuItem,
            this.batchDeleteLinesOfBlankTextToolStripMenuItem,
            this.batchDeleteHeadTagsToolStripMenuItem,
            this.batchSaveAsLrcFileToolStripMenuItem,
            this.batchImportLrcFileToolStripMenuItem});
            this.batchLyricToolStripMenuItem.Name = "batchLyricToolStripMenuItem";
            this.batchLyricToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.batchLyricToolStripMenuItem.Text = "&Lyric";
            // 
            // batchReformatTimetagToolStripMenuItem
            // 
            this.batchReformatTimetagToolStripMenuItem.Name = "batchReformatTimetagToolStripMenuItem";
            this.batchReformatTimetagToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.batchReformatTimetagToolStripMenuItem.Text = "Reformat timetag";
            this.batchReformatTimetagToolStripMenuItem.Click += new System.EventHandler(this.BatchReformatTimetagClick);
            // 
            // batchRemoveTimetagToolStripMenuItem
            // 
            this.batchRemoveTimetagToolStripMenuItem.Name = "batchRemoveTimetagToolStripMenuItem";
            this.batchRemoveTimetagToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.batchRemoveTimetagToolStripMenuItem.Text = "Remove timetag";
            this.batchRemoveTimetagToolStripMenuItem.Click += new System.EventHandler(this.BatchRemoveTimetagClick);
            // 
            // batchDeleteLinesOfBlankTextToolStripMenuItem
            // 
            this.batchDeleteLinesOfBlankTextToolStripMenuItem.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem";
            this.batchDeleteLinesOfBlankTextToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.batchDeleteLinesOfBlankTextToolStripMenuItem.Text = "Delete lines of blank text";
            this.batchDeleteLinesOfBlankTextToolStripMenuItem.Click += new System.EventHandler(this.BatchDeleteLinesOfBlankTextClick);
            // 
            // batchDeleteHeadTagsToolStripMenuItem
            // 
            this.batchDeleteHeadTagsToolStripMenuItem.Name = "batchDeleteHeadTagsToolStripMenuItem";
            this.batchDeleteHeadTagsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.batchDeleteHeadTagsToolStripMenuItem.Text = "Delete head tags";
            this.batchDeleteHeadTagsToolStripMenuItem.Click += new System.EventHandler(this.BatchDeleteHeadTagsClick);
            // 
            // batchSaveAsLrcFileToolStripMenuItem
            // 
            this.batchSaveAsLrcFileToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
            this.batchSaveAsLrcFileToolStripMenuItem.Name = "batchSaveAsLrcFileToolStripMenuItem";
            this.batchSaveAsLrcFileToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.batchSaveAsLrcFileToolStripMenuItem.Text = "Save as Lrc file";
            this.batchSaveAsLrcFileToolStripMenuItem.Click += new System.EventHandler(this.SaveAsLrcFileToolStripButtonClick);
            // 
            // batchImportLrcFileToolStripMenuItem
            // 
            this.batchImportLrcFileToolStripMenuItem.Name = "batchImportLrcFileToolStripMenuItem";
            this.batchImportLrcFileToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
            this.batchImportLrcFileToolStripMenuItem.Text = "Import Lrc file";
            this.batchImportLrcFileToolStripMenuItem.Click += new System.EventHandler(this.ImportLrcFile_Click);
            // 
            // batchExtractCoverToolStripMenuItem
            // 
            this.batchExtractCoverToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
            this.batchExtractCoverToolStripMenuItem.Name = "batchExtractCoverToolStripMenuItem";
            this.batchExtractCoverToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.batchExtractCoverToolStripMenuItem.Text = "&Extract cover";
            this.batchExtractCoverToolStripMenuItem.Click += new System.EventHandler(this.ExtractCoverToolStripButtonClick);
            // 
            // batchFilenameRelToolStripMenuItem
            // 
            this.batchFilenameRelToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
            this.batchFilenameRelToolStripMenuItem.Name = "batchFilenameRelToolStripMenuItem";
            this.batchFilenameRelToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.batchFilenameRelToolStripMenuItem.Text = "&File name-related";
            this.batchFilenameRelToolStripMenuItem.Click += new System.EventHandler(this.FileNameRelToolStripMenuItemClick);
            // 
            // batchChschtToolStripMenuItem
            // 
            this.batchChschtToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchTagsChtToChsToolStripMenuItem,
            this.batchTagsChsToChtToolStripMenuItem,
            this.batchFilenameChtToChsToolStripMenuItem,
            this.batchFilenameChsToChtToolStripMenuItem});
            this.batchChschtToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            this.batchChschtToolStripMenuItem.Name = "batchChschtToolStripMenuItem";
            this.batchChschtToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
            this.batchChschtToolStripMenuItem.Text = "CHS and CHT c&onversion";
            this.batchChschtToolStripMenuItem.Visible = false;
            // 
            // batchTagsChtToChsToolStripMenuItem
            // 
            this.batchTagsChtToChsToolStripMenuItem.Name = "batchTagsChtToChsToolStripMenuItem";
            this.batchTagsChtToChsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.batchTagsChtToChsToolStripMenuItem.Text = "Convert tags: CHT to CHS";
            this.batchTagsChtToChsToolStripMenuItem.Click += new System.EventHandler(this.BatchTagsChtToChsClick);
            // 
            // batchTagsChsToChtToolStripMenuItem
            // 
            this.batchTagsChsToChtToolStripMenuItem.Name = "batchTagsChsToChtToolStripMenuItem";
            this.batchTagsChsToChtToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.batchTagsChsToChtToolStripMenuItem.Text = "Convert tags: CHS to CHT";
            this.batchTagsChsToChtToolStripMenuItem.Click += new System.EventHandler(this.BatchTagsChsToChtClick);
            // 
            // batchFilenameChtToChsToolStripMenuItem
            // 
            this.batchFilenameChtToChsToolStripMenuItem.Name = "batchFilenameChtToChsToolStripMenuItem";
            this.batchFilenameChtToChsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.batchFilenameChtToChsToolStripMenuItem.Text = "Convert filename: CHT to CHS";
            this.batchFilenameChtToChsToolStripMenuItem.Click += new System.EventHandler(this.BatchFilenameChtToChsClick);
            // 
            // batchFilenameChsToChtToolStripMenuItem
            // 
            this.batchFilenameChsToChtToolStripMenuItem.Name = "batchFilenameChsToChtToolStripMenuItem";
            this.batchFilenameChsToChtToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
            this.batchFilenameChsToChtToolStripMenuItem.Text = "Convert filename: CHS to CHT";
            this.batchFilenameChsToChtToolStripMenuItem.Click += new System.EventHandler(this.BatchFilenameChsToChtClick);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(52, 21);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.OptionsToolStripButnClick);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.langenglishToolStripMenuItem,
            this.langchsToolStripMenuItem,
            this.langchtToolStripMenuItem});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(77, 21);
            this.languageToolStripMenuItem.Text = "&Language";
            // 
            // langenglishToolStripMenuItem
            // 
            this.langenglishToolStripMenuItem.Name = "langenglishToolStripMenuItem";
            this.langenglishToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.langenglishToolStripMenuItem.Text = "&English";
            this.langenglishToolStripMenuItem.Click += new System.EventHandler(this.LangEnglishLabelClick);
            // 
            // langchsToolStripMenuItem
            // 
            this.langchsToolStripMenuItem.Name = "langchsToolStripMenuItem";
            this.langchsToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.langchsToolStripMenuItem.Text = "&Simplified Chinese";
            this.langchsToolStripMenuItem.Click += new System.EventHandler(this.LangChsLabelClick);
            // 
            // langchtToolStripMenuItem
            // 
            this.langchtToolStripMenuItem.Name = "langchtToolStripMenuItem";
            this.langchtToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.langchtToolStripMenuItem.Text = "&Traditional Chinese";
            this.langchtToolStripMenuItem.Click += new System.EventHandler(this.LangChtLabelClick);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkNewVerToolStripMenuItem,
            this.musicTagWebsiteToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(47, 21);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // checkNewVerToolStripMenuItem
            // 
            this.checkNewVerToolStripMenuItem.Name = "checkNewVerToolStripMenuItem";
            this.checkNewVerToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.checkNewVerToolStripMenuItem.Text = "&Check for new version";
            this.checkNewVerToolStripMenuItem.Click += new System.EventHandler(this.CheckNewVerToolStripMenuItemClick);
            // 
            // musicTagWebsiteToolStripMenuItem
            // 
            this.musicTagWebsiteToolStripMenuItem.Name = "musicTagWebsiteToolStripMenuItem";
            this.musicTagWebsiteToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.musicTagWebsiteToolStripMenuItem.Text = "Music Tag &Website";
            this.musicTagWebsiteToolStripMenuItem.Click += new System.EventHandler(this.MusicTagWebsiteToolStripMenuItemClick);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItemClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chgDirToolStripButton,
            this.addDirsToolStripButton,
            this.manageDirsToolStripButton,
            this.toolStripSeparator8,
            this.saveToolStripButton,
            this.removeTagToolStripButton,
            this.undoToolStripButton,
            this.readTagsToolStripButton,
            this.characterSetToolStripButton,
            this.chschtToolStripButton,
            this.tagsHistoryToolStripButton,
            this.toolStripSeparator6,
            this.selallfilesToolStripButton,
            this.unselectAllToolStripButton,
            this.toolStripSeparator3,
            this.refreshToolStripButton,
            this.toolStripSeparator5,
            this.picSrcToolStripSplitButton,
            this.lyricSrcToolStripSplitButton,
            this.combTagsSrcToolStripSplitButton,
            this.toolStripSeparator10,
            this.batchAutoMatchTagsToolStripButton,
            this.batchSaveAsLrcFileToolStripSplitButton,
            this.batchExtractCoverToolStripButton,
            this.batchChschtToolStripButton,
            this.batchFilenameRelToolStripButton,
            this.toolStripSeparator7,
            this.optionsToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1589, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // chgDirToolStripButton
            // 
            this.chgDirToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chgDirToolStripButton.Image = MusicTagWinApp.Properties.Resources.chgDirToolStripMenuItem_Image;
            this.chgDirToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chgDirToolStripButton.Name = "chgDirToolStripButton";
            this.chgDirToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.chgDirToolStripButton.Text = "Change &directory";
            this.chgDirToolStripButton.Click += new System.EventHandler(this.ChgDirToolStripButtonClick);
            // 
            // addDirsToolStripButton
            // 
            this.addDirsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addDirsToolStripButton.Image = MusicTagWinApp.Properties.Resources.addDirsToolStripMenuItem_Image;
            this.addDirsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addDirsToolStripButton.Name = "addDirsToolStripButton";
            this.addDirsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.addDirsToolStripButton.Text = "add &Directories";
            this.addDirsToolStripButton.Click += new System.EventHandler(this.AddDirsToolStripButtonClick);
            // 
            // manageDirsToolStripButton
            // 
            this.manageDirsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.manageDirsToolStripButton.Image = MusicTagWinApp.Properties.Resources.manageDirsToolStripMenuItem_Image;
            this.manageDirsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.manageDirsToolStripButton.Name = "manageDirsToolStripButton";
            this.manageDirsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.manageDirsToolStripButton.Text = "&Manage directorys";
            this.manageDirsToolStripButton.Click += new System.EventHandler(this.ManageDirsToolStripButtonClick);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Enabled = false;
            this.saveToolStripButton.Image = MusicTagWinApp.Properties.Resources.saveToolStripMenuItem_Image;
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "Save(&S)";
            this.saveToolStripButton.Click += new System.EventHandler(this.SaveToolStripButtonClick);
            // 
            // removeTagToolStripButton
            // 
            this.removeTagToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.removeTagToolStripButton.Enabled = false;
            this.removeTagToolStripButton.Image = MusicTagWinApp.Properties.Resources.removeTagToolStripMenuItem_Image;
            this.removeTagToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.removeTagToolStripButton.Name = "removeTagToolStripButton";
            this.removeTagToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.removeTagToolStripButton.Text = "&Remove tags";
            this.removeTagToolStripButton.Click += new System.EventHandler(this.RemoveToolStripButtonClick);
            // 
            // undoToolStripButton
            // 
            this.undoToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.undoToolStripButton.Enabled = false;
            this.undoToolStripButton.Image = MusicTagWinApp.Properties.Resources.undoToolStripMenuItem_Image;
            this.undoToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.undoToolStripButton.Name = "undoToolStripButton";
            this.undoToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.undoToolStripButton.Text = "&Undo";
            this.undoToolStripButton.Click += new System.EventHandler(this.UndoEditClick);
            // 
            // readTagsToolStripButton
            // 
            this.readTagsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.readTagsToolStripButton.Enabled = false;
            this.readTagsToolStripButton.Image = MusicTagWinApp.Properties.Resources.readTagsToolStripMenuItem_Image;
            this.readTagsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.readTagsToolStripButton.Name = "readTagsToolStripButton";
            this.readTagsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.readTagsToolStripButton.Text = "Read &tags";
            this.readTagsToolStripButton.Click += new System.EventHandler(this.ReadToolStripButtonClick);
            // 
            // characterSetToolStripButton
            // 
            this.characterSetToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.characterSetToolStripButton.Enabled = false;
            this.characterSetToolStripButton.Image = MusicTagWinApp.Properties.Resources.characterSetToolStripMenuItem_Image;
            this.characterSetToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.characterSetToolStripButton.Name = "characterSetToolStripButton";
            this.characterSetToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.characterSetToolStripButton.Text = "&Character Set";
            this.characterSetToolStripButton.Click += new System.EventHandler(this.CharacterSetToolStripMenuItemClick);
            // 
            // chschtToolStripButton
            // 
            this.chschtToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.chschtToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chtToChsToolStripMenuItem,
            this.chsToChtToolStripMenuItem});
            this.chschtToolStripButton.Enabled = false;
            this.chschtToolStripButton.Image = MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            this.chschtToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chschtToolStripButton.Name = "chschtToolStripButton";
            this.chschtToolStripButton.Size = new System.Drawing.Size(29, 22);
            this.chschtToolStripButton.Text = "toolStripDropDownButton1";
            this.chschtToolStripButton.Visible = false;
            // 
            // chtToChsToolStripMenuItem
            // 
            this.chtToChsToolStripMenuItem.Name = "chtToChsToolStripMenuItem";
            this.chtToChsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.chtToChsToolStripMenuItem.Text = "CHT to CHS";
            this.chtToChsToolStripMenuItem.Click += new System.EventHandler(this.ChtToChsToolStripMenuItemClick);
            // 
            // chsToChtToolStripMenuItem
            // 
            this.chsToChtToolStripMenuItem.Name = "chsToChtToolStripMenuItem";
            this.chsToChtToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.chsToChtToolStripMenuItem.Text = "CHS to CHT";
            this.chsToChtToolStripMenuItem.Click += new System.EventHandler(this.ChsToChtToolStripMenuItemClick);
            // 
            // tagsHistoryToolStripButton
            // 
            this.tagsHistoryToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tagsHistoryToolStripButton.Enabled = false;
            this.tagsHistoryToolStripButton.Image = MusicTagWinApp.Properties.Resources.tagsHistoryToolStripMenuItem_Image;
            this.tagsHistoryToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tagsHistoryToolStripButton.Name = "tagsHistoryToolStripButton";
            this.tagsHistoryToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.tagsHistoryToolStripButton.Text = "Tags &History";
            this.tagsHistoryToolStripButton.Click += new System.EventHandler(this.TagsHistoryToolStripMenuItemClick);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // selallfilesToolStripButton
            // 
            this.selallfilesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selallfilesToolStripButton.Image = MusicTagWinApp.Properties.Resources.selallfilesToolStripMenuItem_Image;
            this.selallfilesToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selallfilesToolStripButton.Name = "selallfilesToolStripButton";
            this.selallfilesToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.selallfilesToolStripButton.Text = "Select all &files";
            this.selallfilesToolStripButton.Click += new System.EventHandler(this.SelAllFilesToolStripMenuItemClick);
            // 
            // unselectAllToolStripButton
            // 
            this.unselectAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unselectAllToolStripButton.Image = MusicTagWinApp.Properties.Resources.unselectAllToolStripMenuItem_Image;
            this.unselectAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unselectAllToolStripButton.Name = "unselectAllToolStripButton";
            this.unselectAllToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.unselectAllToolStripButton.Text = "&Unselect all";
            this.unselectAllToolStripButton.Click += new System.EventHandler(this.UnselectAllToolStripMenuItemClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // refreshToolStripButton
            // 
            this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshToolStripButton.Image = MusicTagWinApp.Properties.Resources.refreshToolStripMenuItem_Image;
            this.refreshToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshToolStripButton.Name = "refreshToolStripButton";
            this.refreshToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.refreshToolStripButton.Text = "&Refresh";
            this.refreshToolStripButton.Click += new System.EventHandler(this.RefreshToolStripButtonClick);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // picSrcToolStripSplitButton
            // 
            this.picSrcToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.picSrcToolStripSplitButton.Enabled = false;
            this.picSrcToolStripSplitButton.Image = MusicTagWinApp.Properties.Resources.picSrcToolStripMenuItem_Image;
            this.picSrcToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.picSrcToolStripSplitButton.Name = "picSrcToolStripSplitButton";
            this.picSrcToolStripSplitButton.Size = new System.Drawing.Size(32, 22);
            this.picSrcToolStripSplitButton.Text = "&Picture Sources";
            this.picSrcToolStripSplitButton.ButtonClick += new System.EventHandler(this.PicSrcMenuItemClick);
            // 
            // lyricSrcToolStripSplitButton
            // 
            this.lyricSrcToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lyricSrcToolStripSplitButton.Enabled = false;
            this.lyricSrcToolStripSplitButton.Image = MusicTagWinApp.Properties.Resources.lyricSrcToolStripMenuItem_Image;
            this.lyricSrcToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lyricSrcToolStripSplitButton.Name = "lyricSrcToolStripSplitButton";
            this.lyricSrcToolStripSplitButton.Size = new System.Drawing.Size(32, 22);
            this.lyricSrcToolStripSplitButton.Text = "&Lyric Sources";
            this.lyricSrcToolStripSplitButton.ButtonClick += new System.EventHandler(this.LyricSrcMenuItemClick);
            // 
            // combTagsSrcToolStripSplitButton
            // 
            this.combTagsSrcToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.combTagsSrcToolStripSplitButton.Enabled = false;
            this.combTagsSrcToolStripSplitButton.Image = MusicTagWinApp.Properties.Resources.combTagsSrcToolStripMenuItem_Image;
            this.combTagsSrcToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.combTagsSrcToolStripSplitButton.Name = "combTagsSrcToolStripSplitButton";
            this.combTagsSrcToolStripSplitButton.Size = new System.Drawing.Size(32, 22);
            this.combTagsSrcToolStripSplitButton.Text = "Combination tags";
            this.combTagsSrcToolStripSplitButton.ButtonClick += new System.EventHandler(this.CombTagsSrcMenuItemClick);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // batchAutoMatchTagsToolStripButton
            // 
            this.batchAutoMatchTagsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.batchAutoMatchTagsToolStripButton.Enabled = false;
            this.batchAutoMatchTagsToolStripButton.Image = MusicTagWinApp.Properties.Resources.batchAutoMatchTagsToolStripButton_Image;
            this.batchAutoMatchTagsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.batchAutoMatchTagsToolStripButton.Name = "batchAutoMatchTagsToolStripButton";
            this.batchAutoMatchTagsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.batchAutoMatchTagsToolStripButton.Text = "&Auto match tags";
            this.batchAutoMatchTagsToolStripButton.Click += new System.EventHandler(this.AutoMatchTagsToolStripButtonClick);
            // 
            // batchSaveAsLrcFileToolStripSplitButton
            // 
            this.batchSaveAsLrcFileToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.batchSaveAsLrcFileToolStripSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchReformatTimetagToolStripMenuItem1,
            this.batchRemoveTimetagToolStripMenuItem1,
            this.batchDeleteLinesOfBlankTextToolStripMenuItem1,
            this.batchDeleteHeadTagsToolStripMenuItem1,
            this.batchImportLrcFileToolStripMenuItem1});
            this.batchSaveAsLrcFileToolStripSplitButton.Enabled = false;
            this.batchSaveAsLrcFileToolStripSplitButton.Image = MusicTagWinApp.Properties.Resources.batchSaveAsLrcFileToolStripSplitButton_Image;
            this.batchSaveAsLrcFileToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.batchSaveAsLrcFileToolStripSplitButton.Name = "batchSaveAsLrcFileToolStripSplitButton";
            this.batchSaveAsLrcFileToolStripSplitButton.Size = new System.Drawing.Size(32, 22);
            this.batchSaveAsLrcFileToolStripSplitButton.Text = "Save as Lrc file";
            this.batchSaveAsLrcFileToolStripSplitButton.ButtonClick += new System.EventHandler(this.SaveAsLrcFileToolStripButtonClick);
            // 
            // batchReformatTimetagToolStripMenuItem1
            // 
            this.batchReformatTimetagToolStripMenuItem1.Name = "batchReformatTimetagToolStripMenuItem1";
            this.batchReformatTimetagToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.batchReformatTimetagToolStripMenuItem1.Text = "Reformat timetag";
            this.batchReformatTimetagToolStripMenuItem1.Click += new System.EventHandler(this.BatchReformatTimetagClick);
            // 
            // batchRemoveTimetagToolStripMenuItem1
            // 
            this.batchRemoveTimetagToolStripMenuItem1.Name = "batchRemoveTimetagToolStripMenuItem1";
            this.batchRemoveTimetagToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.batchRemoveTimetagToolStripMenuItem1.Text = "Remove timetag";
            this.batchRemoveTimetagToolStripMenuItem1.Click += new System.EventHandler(this.BatchRemoveTimetagClick);
            // 
            // batchDeleteLinesOfBlankTextToolStripMenuItem1
            // 
            this.batchDeleteLinesOfBlankTextToolStripMenuItem1.Name = "batchDeleteLinesOfBlankTextToolStripMenuItem1";
            this.batchDeleteLinesOfBlankTextToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.batchDeleteLinesOfBlankTextToolStripMenuItem1.Text = "Delete lines of blank text";
            this.batchDeleteLinesOfBlankTextToolStripMenuItem1.Click += new System.EventHandler(this.BatchDeleteLinesOfBlankTextClick);
            // 
            // batchDeleteHeadTagsToolStripMenuItem1
            // 
            this.batchDeleteHeadTagsToolStripMenuItem1.Name = "batchDeleteHeadTagsToolStripMenuItem1";
            this.batchDeleteHeadTagsToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.batchDeleteHeadTagsToolStripMenuItem1.Text = "Delete head tags";
            this.batchDeleteHeadTagsToolStripMenuItem1.Click += new System.EventHandler(this.BatchDeleteHeadTagsClick);
            // 
            // batchImportLrcFileToolStripMenuItem1
            // 
            this.batchImportLrcFileToolStripMenuItem1.Name = "batchImportLrcFileToolStripMenuItem1";
            this.batchImportLrcFileToolStripMenuItem1.Size = new System.Drawing.Size(220, 22);
            this.batchImportLrcFileToolStripMenuItem1.Text = "Import Lrc file";
            this.batchImportLrcFileToolStripMenuItem1.Click += new System.EventHandler(this.ImportLrcFile_Click);
            // 
            // batchExtractCoverToolStripButton
            // 
            this.batchExtractCoverToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.batchExtractCoverToolStripButton.Enabled = false;
            this.batchExtractCoverToolStripButton.Image = MusicTagWinApp.Properties.Resources.batchExtractCoverToolStripButton_Image;
            this.batchExtractCoverToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.batchExtractCoverToolStripButton.Name = "batchExtractCoverToolStripButton";
            this.batchExtractCoverToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.batchExtractCoverToolStripButton.Text = "Extract cover";
            this.batchExtractCoverToolStripButton.Click += new System.EventHandler(this.ExtractCoverToolStripButtonClick);
            // 
            // batchChschtToolStripButton
            // 
            this.batchChschtToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.batchChschtToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.batchTagsChtToChsToolStripMenuItem1,
            this.batchTagsChsToChtToolStripMenuItem1,
            this.batchFilenameChtToChsToolStripMenuItem1,
            this.batchFilenameChsToChtToolStripMenuItem1});
            this.batchChschtToolStripButton.Enabled = false;
            this.batchChschtToolStripButton.Image = MusicTagWinApp.Properties.Resources.chschtToolStripMenuItem_Image;
            this.batchChschtToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.batchChschtToolStripButton.Name = "batchChschtToolStripButton";
            this.batchChschtToolStripButton.Size = new System.Drawing.Size(29, 22);
            this.batchChschtToolStripButton.Text = "toolStripDropDownButton1";
            this.batchChschtToolStripButton.Visible = false;
            // 
            // batchTagsChtToChsToolStripMenuItem1
            // 
            this.batchTagsChtToChsToolStripMenuItem1.Name = "batchTagsChtToChsToolStripMenuItem1";
            this.batchTagsChtToChsToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.batchTagsChtToChsToolStripMenuItem1.Text = "Convert tags: CHT to CHS";
            this.batchTagsChtToChsToolStripMenuItem1.Click += new System.EventHandler(this.BatchTagsChtToChsClick);
            // 
            // batchTagsChsToChtToolStripMenuItem1
            // 
            this.batchTagsChsToChtToolStripMenuItem1.Name = "batchTagsChsToChtToolStripMenuItem1";
            this.batchTagsChsToChtToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.batchTagsChsToChtToolStripMenuItem1.Text = "Convert tags: CHS to CHT";
            this.batchTagsChsToChtToolStripMenuItem1.Click += new System.EventHandler(this.BatchTagsChsToChtClick);
            // 
            // batchFilenameChtToChsToolStripMenuItem1
            // 
            this.batchFilenameChtToChsToolStripMenuItem1.Name = "batchFilenameChtToChsToolStripMenuItem1";
            this.batchFilenameChtToChsToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.batchFilenameChtToChsToolStripMenuItem1.Text = "Convert filename: CHT to CHS";
            this.batchFilenameChtToChsToolStripMenuItem1.Click += new System.EventHandler(this.BatchFilenameChtToChsClick);
            // 
            // batchFilenameChsToChtToolStripMenuItem1
            // 
            this.batchFilenameChsToChtToolStripMenuItem1.Name = "batchFilenameChsToChtToolStripMenuItem1";
            this.batchFilenameChsToChtToolStripMenuItem1.Size = new System.Drawing.Size(249, 22);
            this.batchFilenameChsToChtToolStripMenuItem1.Text = "Convert filename: CHS to CHT";
            this.batchFilenameChsToChtToolStripMenuItem1.Click += new System.EventHandler(this.BatchFilenameChsToChtClick);
            // 
            // batchFilenameRelToolStripButton
            // 
            this.batchFilenameRelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.batchFilenameRelToolStripButton.Enabled = false;
            this.batchFilenameRelToolStripButton.Image = MusicTagWinApp.Properties.Resources.batchFilenameRelToolStripButton_Image;
            this.batchFilenameRelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.batchFilenameRelToolStripButton.Name = "batchFilenameRelToolStripButton";
            this.batchFilenameRelToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.batchFilenameRelToolStripButton.Text = "File name-related";
            this.batchFilenameRelToolStripButton.Click += new System.EventHandler(this.FileNameRelToolStripMenuItemClick);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // optionsToolStripButton
            // 
            this.optionsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optionsToolStripButton.Image = MusicTagWinApp.Properties.Resources.optionsToolStripMenuItem_Image;
            this.optionsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optionsToolStripButton.Name = "optionsToolStripButton";
            this.optionsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.optionsToolStripButton.Text = "&Options";
            this.optionsToolStripButton.Click += new System.EventHandler(this.OptionsToolStripButnClick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = resources.GetString("openFileDialog1.Filter");
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.RestoreDirectory = true;
            // 
            // pictureBoxContextMenuStrip
            // 
            this.pictureBoxContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addCoverToolStripMenuItem,
            this.removeCoverToolStripMenuItem,
            this.openCoverToolStripMenuItem,
            this.extractCoverToolStripMenuItem,
            this.toolStripSeparator4,
            this.coverTypeToolStripMenuItem});
            this.pictureBoxContextMenuStrip.Name = "pictureBoxContextMenuStrip";
            this.pictureBoxContextMenuStrip.Size = new System.Drawing.Size(160, 120);
            // 
            // addCoverToolStripMenuItem
            // 
            this.addCoverToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chooseLocalFileToolStripMenuItem,
            this.searchFromWebToolStripMenuItem,
            this.chooseFromFileTagsToolStripMenuItem});
            this.addCoverToolStripMenuItem.Name = "addCoverToolStripMenuItem";
            this.addCoverToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.addCoverToolStripMenuItem.Text = "Add cover";
            // 
            // chooseLocalFileToolStripMenuItem
            // 
            this.chooseLocalFileToolStripMenuItem.Name = "chooseLocalFileToolStripMenuItem";
            this.chooseLocalFileToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.chooseLocalFileToolStripMenuItem.Text = "Choose Local file";
            this.chooseLocalFileToolStripMenuItem.Click += new System.EventHandler(this.ChooseLocalFileToolStripMenuItemClick);
            // 
            // searchFromWebToolStripMenuItem
            // 
            this.searchFromWebToolStripMenuItem.Name = "searchFromWebToolStripMenuItem";
            this.searchFromWebToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.searchFromWebToolStripMenuItem.Text = "Search from network";
            this.searchFromWebToolStripMenuItem.Click += new System.EventHandler(this.SearchFromWebToolStripMenuItemClick);
            // 
            // chooseFromFileTagsToolStripMenuItem
            // 
            this.chooseFromFileTagsToolStripMenuItem.Name = "chooseFromFileTagsToolStripMenuItem";
            this.chooseFromFileTagsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.chooseFromFileTagsToolStripMenuItem.Text = "Choose from file tags";
            this.chooseFromFileTagsToolStripMenuItem.Click += new System.EventHandler(this.ChooseFromFileTagsToolStripMenuItemClick);
            // 
            // removeCoverToolStripMenuItem
            // 
            this.removeCoverToolStripMenuItem.Name = "removeCoverToolStripMenuItem";
            this.removeCoverToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.removeCoverToolStripMenuItem.Text = "Remove cover";
            this.removeCoverToolStripMenuItem.Click += new System.EventHandler(this.RemoveCoverToolStripMenuItemClick);
            // 
            // openCoverToolStripMenuItem
            // 
            this.openCoverToolStripMenuItem.Name = "openCoverToolStripMenuItem";
            this.openCoverToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.openCoverToolStripMenuItem.Text = "Open Cover";
            this.openCoverToolStripMenuItem.Click += new System.EventHandler(this.OpenCoverToolStripMenuItemClick);
            // 
            // extractCoverToolStripMenuItem
            // 
            this.extractCoverToolStripMenuItem.Name = "extractCoverToolStripMenuItem";
            this.extractCoverToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.extractCoverToolStripMenuItem.Text = "Extract cover";
            this.extractCoverToolStripMenuItem.Click += new System.EventHandler(this.ExtractCoverToolStripMenuItemClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(156, 6);
            // 
            // coverTypeToolStripMenuItem
            // 
            this.coverTypeToolStripMenuItem.Name = "coverTypeToolStripMenuItem";
            this.coverTypeToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.coverTypeToolStripMenuItem.Text = "Cover Type";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.RestoreDirectory = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            // 
            // btnETitle
            // 
            this.btnETitle.Location = new System.Drawing.Point(145, 0);
            this.btnETitle.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnETitle.Name = "btnETitle";
            this.btnETitle.Size = new System.Drawing.Size(30, 23);
            this.btnETitle.TabIndex = 2;
            this.btnETitle.Text = "A";
            this.toolTip1.SetToolTip(this.btnETitle, "Character Set");
            this.btnETitle.UseVisualStyleBackColor = true;
            // 
            // btnEArtist
            // 
            this.btnEArtist.Location = new System.Drawing.Point(145, 0);
            this.btnEArtist.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnEArtist.Name = "btnEArtist";
            this.btnEArtist.Size = new System.Drawing.Size(30, 23);
            this.btnEArtist.TabIndex = 4;
            this.btnEArtist.Text = "A";
            this.toolTip1.SetToolTip(this.btnEArtist, "Character Set");
            this.btnEArtist.UseVisualStyleBackColor = true;
            // 
            // btnEAlbum
            // 
            this.btnEAlbum.Location = new System.Drawing.Point(145, 0);
            this.btnEAlbum.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnEAlbum.Name = "btnEAlbum";
            this.btnEAlbum.Size = new System.Drawing.Size(30, 23);
            this.btnEAlbum.TabIndex = 6;
            this.btnEAlbum.Text = "A";
            this.toolTip1.SetToolTip(this.btnEAlbum, "Character Set");
            this.btnEAlbum.UseVisualStyleBackColor = true;
            // 
            // btnEYear
            // 
            this.btnEYear.Location = new System.Drawing.Point(145, 0);
            this.btnEYear.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnEYear.Name = "btnEYear";
            this.btnEYear.Size = new System.Drawing.Size(30, 23);
            this.btnEYear.TabIndex = 8;
            this.btnEYear.Text = "A";
            this.toolTip1.SetToolTip(this.btnEYear, "Character Set");
            this.btnEYear.UseVisualStyleBackColor = true;
            // 
            // btnETrack
            // 
            this.btnETrack.Location = new System.Drawing.Point(127, 0);
            this.btnETrack.Margin = new System.Windows.Forms.Padding(0);
            this.btnETrack.Name = "btnETrack";
            this.btnETrack.Size = new System.Drawing.Size(0, 23);
            this.btnETrack.TabIndex = 10;
            this.btnETrack.Text = "A";
            this.toolTip1.SetToolTip(this.btnETrack, "Character Set");
            this.btnETrack.UseVisualStyleBackColor = true;
            this.btnETrack.Visible = false;
            // 
            // btnEDisc
            // 
            this.btnEDisc.Location = new System.Drawing.Point(127, 0);
            this.btnEDisc.Margin = new System.Windows.Forms.Padding(0);
            this.btnEDisc.Name = "btnEDisc";
            this.btnEDisc.Size = new System.Drawing.Size(0, 23);
            this.btnEDisc.TabIndex = 12;
            this.btnEDisc.Text = "A";
            this.toolTip1.SetToolTip(this.btnEDisc, "Character Set");
            this.btnEDisc.UseVisualStyleBackColor = true;
            this.btnEDisc.Visible = false;
            // 
            // btnEGenre
            // 
            this.btnEGenre.Location = new System.Drawing.Point(145, 0);
            this.btnEGenre.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnEGenre.Name = "btnEGenre";
            this.btnEGenre.Size = new System.Drawing.Size(30, 23);
            this.btnEGenre.TabIndex = 14;
            this.btnEGenre.Text = "A";
            this.toolTip1.SetToolTip(this.btnEGenre, "Character Set");
            this.btnEGenre.UseVisualStyleBackColor = true;
            // 
            // btnEAlbumartist
            // 
            this.btnEAlbumartist.Location = new System.Drawing.Point(145, 0);
            this.btnEAlbumartist.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnEAlbumartist.Name = "btnEAlbumartist";
            this.btnEAlbumartist.Size = new System.Drawing.Size(30, 23);
            this.btnEAlbumartist.TabIndex = 16;
            this.btnEAlbumartist.Text = "A";
            this.toolTip1.SetToolTip(this.btnEAlbumartist, "Character Set");
            this.btnEAlbumartist.UseVisualStyleBackColor = true;
            // 
            // btnEComposer
            // 
            this.btnEComposer.Location = new System.Drawing.Point(145, 0);
            this.btnEComposer.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnEComposer.Name = "btnEComposer";
            this.btnEComposer.Size = new System.Drawing.Size(30, 23);
            this.btnEComposer.TabIndex = 18;
            this.btnEComposer.Text = "A";
            this.toolTip1.SetToolTip(this.btnEComposer, "Character Set");
            this.btnEComposer.UseVisualStyleBackColor = true;
            // 
            // btnELyricist
            // 
            this.btnELyricist.Location = new System.Drawing.Point(145, 0);
            this.btnELyricist.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnELyricist.Name = "btnELyricist";
            this.btnELyricist.Size = new System.Drawing.Size(30, 23);
            this.btnELyricist.TabIndex = 20;
            this.btnELyricist.Text = "A";
            this.toolTip1.SetToolTip(this.btnELyricist, "Character Set");
            this.btnELyricist.UseVisualStyleBackColor = true;
            // 
            // btnEComment
            // 
            this.btnEComment.Location = new System.Drawing.Point(145, 0);
            this.btnEComment.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnEComment.Name = "btnEComment";
            this.btnEComment.Size = new System.Drawing.Size(30, 23);
            this.btnEComment.TabIndex = 22;
            this.btnEComment.Text = "A";
            this.toolTip1.SetToolTip(this.btnEComment, "Character Set");
            this.btnEComment.UseVisualStyleBackColor = true;
            // 
            // btnLyric
            // 
            this.btnLyric.Location = new System.Drawing.Point(145, 0);
            this.btnLyric.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnLyric.Name = "btnLyric";
            this.btnLyric.Size = new System.Drawing.Size(30, 23);
            this.btnLyric.TabIndex = 24;
            this.btnLyric.Text = "...";
            this.toolTip1.SetToolTip(this.btnLyric, "Edit lyric");
            this.btnLyric.UseVisualStyleBackColor = true;
            this.btnLyric.Click += new System.EventHandler(this.btnLyric_Click);
            // 
            // btnELyric
            // 
            this.btnELyric.Location = new System.Drawing.Point(180, 0);
            this.btnELyric.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnELyric.Name = "btnELyric";
            this.btnELyric.Size = new System.Drawing.Size(30, 23);
            this.btnELyric.TabIndex = 25;
            this.btnELyric.Text = "A";
            this.toolTip1.SetToolTip(this.btnELyric, "Character Set");
            this.btnELyric.UseVisualStyleBackColor = true;
            // 
            // cbOverwritePicture
            // 
            this.cbOverwritePicture.AutoSize = true;
            this.cbOverwritePicture.Location = new System.Drawing.Point(3, 88);
            this.cbOverwritePicture.Margin = new System.Windows.Forms.Padding(0, 5, 0, 3);
            this.cbOverwritePicture.Name = "cbOverwritePicture";
            this.cbOverwritePicture.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbOverwritePicture.Size = new System.Drawing.Size(80, 18);
            this.cbOverwritePicture.TabIndex = 30;
            this.cbOverwritePicture.Text = "Overwrite";
            this.toolTip1.SetToolTip(this.cbOverwritePicture, "Overwrite existing image when adding");
            this.cbOverwritePicture.UseVisualStyleBackColor = true;
            this.cbOverwritePicture.CheckedChanged += new System.EventHandler(this.cbOverwritePicture_CheckedChanged);
            // 
            // listViewColumnContextMenuStrip
            // 
            this.listViewColumnContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.customColumnsToolStripMenuItem});
            this.listViewColumnContextMenuStrip.Name = "listViewColumnContextMenuStrip";
            this.listViewColumnContextMenuStrip.Size = new System.Drawing.Size(175, 26);
            // 
            // customColumnsToolStripMenuItem
            // 
            this.customColumnsToolStripMenuItem.Name = "customColumnsToolStripMenuItem";
            this.customColumnsToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.customColumnsToolStripMenuItem.Text = "Custom Columns";
            this.customColumnsToolStripMenuItem.Click += new System.EventHandler(this.ShowCustomColumns);
            // 
            // listViewItemContextMenuStrip
            // 
            this.listViewItemContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem1,
            this.removeTagToolStripMenuItem1,
            this.readTagsToolStripMenuItem1,
            this.characterSetToolStripMenuItem1,
            this.tagsHistoryToolStripMenuItem1,
            this.toolStripSeparator9,
            this.renameFileToolStripMenuItem1,
            this.removeItemToolStripMenuItem1,
            this.removeFileToolStripMenuItem1,
            this.openDirectoryToolStripMenuItem1});
            this.listViewItemContextMenuStrip.Name = "listViewItemContextMenuStrip";
            this.listViewItemContextMenuStrip.Size = new System.Drawing.Size(165, 208);
            // 
            // saveToolStripMenuItem1
            // 
            this.saveToolStripMenuItem1.Enabled = false;
            this.saveToolStripMenuItem1.Name = "saveToolStripMenuItem1";
            this.saveToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.saveToolStripMenuItem1.Text = "Save tags";
            this.saveToolStripMenuItem1.Click += new System.EventHandler(this.SaveToolStripButtonClick);
            // 
            // removeTagToolStripMenuItem1
            // 
            this.removeTagToolStripMenuItem1.Enabled = false;
            this.removeTagToolStripMenuItem1.Name = "removeTagToolStripMenuItem1";
            this.removeTagToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.removeTagToolStripMenuItem1.Text = "Remove tags";
            this.removeTagToolStripMenuItem1.Click += new System.EventHandler(this.RemoveToolStripButtonClick);
            // 
            // readTagsToolStripMenuItem1
            // 
            this.readTagsToolStripMenuItem1.Enabled = false;
            this.readTagsToolStripMenuItem1.Name = "readTagsToolStripMenuItem1";
            this.readTagsToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.readTagsToolStripMenuItem1.Text = "Read &tags";
            this.readTagsToolStripMenuItem1.Click += new System.EventHandler(this.ReadToolStripButtonClick);
            // 
            // characterSetToolStripMenuItem1
            // 
            this.characterSetToolStripMenuItem1.Enabled = false;
            this.characterSetToolStripMenuItem1.Name = "characterSetToolStripMenuItem1";
            this.characterSetToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.characterSetToolStripMenuItem1.Text = "&Character Set";
            this.characterSetToolStripMenuItem1.Click += new System.EventHandler(this.CharacterSetToolStripMenuItemClick);
            // 
            // tagsHistoryToolStripMenuItem1
            // 
            this.tagsHistoryToolStripMenuItem1.Enabled = false;
            this.tagsHistoryToolStripMenuItem1.Name = "tagsHistoryToolStripMenuItem1";
            this.tagsHistoryToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.tagsHistoryToolStripMenuItem1.Text = "Tags &History";
            this.tagsHistoryToolStripMenuItem1.Click += new System.EventHandler(this.TagsHistoryToolStripMenuItemClick);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(161, 6);
            // 
            // renameFileToolStripMenuItem1
            // 
            this.renameFileToolStripMenuItem1.Enabled = false;
            this.renameFileToolStripMenuItem1.Name = "renameFileToolStripMenuItem1";
            this.renameFileToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.renameFileToolStripMenuItem1.Text = "Rename";
            this.renameFileToolStripMenuItem1.Click += new System.EventHandler(this.RenameFileToolStripMenuItemClick);
            // 
            // removeItemToolStripMenuItem1
            // 
            this.removeItemToolStripMenuItem1.Enabled = false;
            this.removeItemToolStripMenuItem1.Name = "removeItemToolStripMenuItem1";
            this.removeItemToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.removeItemToolStripMenuItem1.Text = "Remove item";
            this.removeItemToolStripMenuItem1.Click += new System.EventHandler(this.RemoveItemToolStripMenuItemClick);
            // 
            // removeFileToolStripMenuItem1
            // 
            this.removeFileToolStripMenuItem1.Enabled = false;
            this.removeFileToolStripMenuItem1.Name = "removeFiletoolStripMenuItem1";
            this.removeFileToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.removeFileToolStripMenuItem1.Text = "Remove files";
            this.removeFileToolStripMenuItem1.Click += new System.EventHandler(this.RemoveButtonClick);
            // 
            // openDirectoryToolStripMenuItem1
            // 
            this.openDirectoryToolStripMenuItem1.Enabled = false;
            this.openDirectoryToolStripMenuItem1.Name = "openDirectoryToolStripMenuItem1";
            this.openDirectoryToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.openDirectoryToolStripMenuItem1.Text = "Open directory";
            this.openDirectoryToolStripMenuItem1.Click += new System.EventHandler(this.OpenDirectoryButtonClick);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Interval = 500;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // timer4
            // 
            this.timer4.Interval = 500;
            this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
            // 
            // timer5
            // 
            this.timer5.Interval = 10;
            this.timer5.Tick += new System.EventHandler(this.timer5_Tick);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 50);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer1.Panel1MinSize = 320;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listView1);
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip2);
            this.splitContainer1.Panel2.Controls.Add(this.statusStrip1);
            this.splitContainer1.Panel2.SizeChanged += new System.EventHandler(this.splitContainer1_Panel2_SizeChanged);
            this.splitContainer1.Size = new System.Drawing.Size(1589, 856);
            this.splitContainer1.SplitterDistance = 320;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 38;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.lblTitle);
            this.flowLayoutPanel1.Controls.Add(this.panelTitle);
            this.flowLayoutPanel1.Controls.Add(this.lblArtist);
            this.flowLayoutPanel1.Controls.Add(this.panelArtist);
            this.flowLayoutPanel1.Controls.Add(this.lblAlbum);
            this.flowLayoutPanel1.Controls.Add(this.panelAlbum);
            this.flowLayoutPanel1.Controls.Add(this.lblYear);
            this.flowLayoutPanel1.Controls.Add(this.panelYear);
            this.flowLayoutPanel1.Controls.Add(this.panelTrackDisc);
            this.flowLayoutPanel1.Controls.Add(this.lblGenre);
            this.flowLayoutPanel1.Controls.Add(this.panelGenre);
            this.flowLayoutPanel1.Controls.Add(this.lblAlbumartist);
            this.flowLayoutPanel1.Controls.Add(this.panelAlbumartist);
            this.flowLayoutPanel1.Controls.Add(this.lblComposer);
            this.flowLayoutPanel1.Controls.Add(this.panelComposer);
            this.flowLayoutPanel1.Controls.Add(this.lblLyricist);
            this.flowLayoutPanel1.Controls.Add(this.panelLyricist);
            this.flowLayoutPanel1.Controls.Add(this.lblComment);
            this.flowLayoutPanel1.Controls.Add(this.panelComment);
            this.flowLayoutPanel1.Controls.Add(this.lblLyric);
            this.flowLayoutPanel1.Controls.Add(this.panelLyric);
            this.flowLayoutPanel1.Controls.Add(this.panelPicture);
            this.flowLayoutPanel1.Controls.Add(this.flowLayoutPanel3);
            this.flowLayoutPanel1.Controls.Add(this.panelDummy);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(320, 856);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.WrapContents = false;
            this.flowLayoutPanel1.SizeChanged += new System.EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(18, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(39, 14);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Title: ";
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.cbTitle);
            this.panelTitle.Controls.Add(this.btnETitle);
            this.panelTitle.Location = new System.Drawing.Point(18, 35);
            this.panelTitle.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(284, 23);
            this.panelTitle.TabIndex = 26;
            // 
            // cbTitle
            // 
            this.cbTitle.FormattingEnabled = true;
            this.cbTitle.Location = new System.Drawing.Point(0, 0);
            this.cbTitle.Margin = new System.Windows.Forms.Padding(0);
            this.cbTitle.Name = "cbTitle";
            this.cbTitle.Size = new System.Drawing.Size(140, 22);
            this.cbTitle.TabIndex = 1;
            // 
            // lblArtist
            // 
            this.lblArtist.AutoSize = true;
            this.lblArtist.Location = new System.Drawing.Point(18, 67);
            this.lblArtist.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblArtist.Name = "lblArtist";
            this.lblArtist.Size = new System.Drawing.Size(44, 14);
            this.lblArtist.TabIndex = 2;
            this.lblArtist.Text = "Artist: ";
            // 
            // panelArtist
            // 
            this.panelArtist.Controls.Add(this.cbArtist);
            this.panelArtist.Controls.Add(this.btnEArtist);
            this.panelArtist.Location = new System.Drawing.Point(18, 87);
            this.panelArtist.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelArtist.Name = "panelArtist";
            this.panelArtist.Size = new System.Drawing.Size(284, 23);
            this.panelArtist.TabIndex = 27;
            // 
            // cbArtist
            // 
            this.cbArtist.FormattingEnabled = true;
            this.cbArtist.Location = new System.Drawing.Point(0, 0);
            this.cbArtist.Margin = new System.Windows.Forms.Padding(0);
            this.cbArtist.Name = "cbArtist";
            this.cbArtist.Size = new System.Drawing.Size(140, 22);
            this.cbArtist.TabIndex = 3;
            // 
            // lblAlbum
            // 
            this.lblAlbum.AutoSize = true;
            this.lblAlbum.Location = new System.Drawing.Point(18, 119);
            this.lblAlbum.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblAlbum.Name = "lblAlbum";
            this.lblAlbum.Size = new System.Drawing.Size(49, 14);
            this.lblAlbum.TabIndex = 4;
            this.lblAlbum.Text = "Album: ";
            // 
            // panelAlbum
            // 
            this.panelAlbum.Controls.Add(this.cbAlbum);
            this.panelAlbum.Controls.Add(this.btnEAlbum);
            this.panelAlbum.Location = new System.Drawing.Point(18, 139);
            this.panelAlbum.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelAlbum.Name = "panelAlbum";
            this.panelAlbum.Size = new System.Drawing.Size(284, 23);
            this.panelAlbum.TabIndex = 28;
            // 
            // cbAlbum
            // 
            this.cbAlbum.FormattingEnabled = true;
            this.cbAlbum.Location = new System.Drawing.Point(0, 0);
            this.cbAlbum.Margin = new System.Windows.Forms.Padding(0);
            this.cbAlbum.Name = "cbAlbum";
            this.cbAlbum.Size = new System.Drawing.Size(140, 22);
            this.cbAlbum.TabIndex = 5;
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(18, 171);
            this.lblYear.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(40, 14);
            this.lblYear.TabIndex = 6;
            this.lblYear.Text = "Year: ";
            // 
            // panelYear
            // 
            this.panelYear.Controls.Add(this.cbYear);
            this.panelYear.Controls.Add(this.btnEYear);
            this.panelYear.Location = new System.Drawing.Point(18, 191);
            this.panelYear.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelYear.Name = "panelYear";
            this.panelYear.Size = new System.Drawing.Size(284, 23);
            this.panelYear.TabIndex = 29;
            // 
            // cbYear
            // 
            this.cbYear.FormattingEnabled = true;
            this.cbYear.Location = new System.Drawing.Point(0, 0);
            this.cbYear.Margin = new System.Windows.Forms.Padding(0);
            this.cbYear.Name = "cbYear";
            this.cbYear.Size = new System.Drawing.Size(140, 22);
            this.cbYear.TabIndex = 7;
            // 
            // panelTrackDisc
            // 
            this.panelTrackDisc.Controls.Add(this.panelTrack1);
            this.panelTrackDisc.Controls.Add(this.panelDisc1);
            this.panelTrackDisc.Location = new System.Drawing.Point(18, 223);
            this.panelTrackDisc.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelTrackDisc.Name = "panelTrackDisc";
            this.panelTrackDisc.Size = new System.Drawing.Size(284, 42);
            this.panelTrackDisc.TabIndex = 30;
            // 
            // panelTrack1
            // 
            this.panelTrack1.Controls.Add(this.lblTrack);
            this.panelTrack1.Controls.Add(this.panelTrack);
            this.panelTrack1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelTrack1.Location = new System.Drawing.Point(0, 0);
            this.panelTrack1.Margin = new System.Windows.Forms.Padding(0);
            this.panelTrack1.Name = "panelTrack1";
            this.panelTrack1.Size = new System.Drawing.Size(142, 43);
            this.panelTrack1.TabIndex = 40;
            // 
            // lblTrack
            // 
            this.lblTrack.AutoSize = true;
            this.lblTrack.Location = new System.Drawing.Point(0, 0);
            this.lblTrack.Margin = new System.Windows.Forms.Padding(0);
            this.lblTrack.Name = "lblTrack";
            this.lblTrack.Size = new System.Drawing.Size(45, 14);
            this.lblTrack.TabIndex = 31;
            this.lblTrack.Text = "Track: ";
            // 
            // panelTrack
            // 
            this.panelTrack.Controls.Add(this.cbTrack);
            this.panelTrack.Controls.Add(this.btnETrack);
            this.panelTrack.Location = new System.Drawing.Point(0, 20);
            this.panelTrack.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panelTrack.Name = "panelTrack";
            this.panelTrack.Size = new System.Drawing.Size(142, 23);
            this.panelTrack.TabIndex = 32;
            // 
            // cbTrack
            // 
            this.cbTrack.FormattingEnabled = true;
            this.cbTrack.Location = new System.Drawing.Point(0, 0);
            this.cbTrack.Margin = new System.Windows.Forms.Padding(0);
            this.cbTrack.Name = "cbTrack";
            this.cbTrack.Size = new System.Drawing.Size(127, 22);
            this.cbTrack.TabIndex = 9;
            // 
            // panelDisc1
            // 
            this.panelDisc1.Controls.Add(this.lblDisc);
            this.panelDisc1.Controls.Add(this.panelDisc);
            this.panelDisc1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panelDisc1.Location = new System.Drawing.Point(142, 0);
            this.panelDisc1.Margin = new System.Windows.Forms.Padding(0);
            this.panelDisc1.Name = "panelDisc1";
            this.panelDisc1.Size = new System.Drawing.Size(142, 43);
            this.panelDisc1.TabIndex = 41;
            // 
            // lblDisc
            // 
            this.lblDisc.AutoSize = true;
            this.lblDisc.Location = new System.Drawing.Point(0, 0);
            this.lblDisc.Margin = new System.Windows.Forms.Padding(0);
            this.lblDisc.Name = "lblDisc";
            this.lblDisc.Size = new System.Drawing.Size(36, 14);
            this.lblDisc.TabIndex = 32;
            this.lblDisc.Text = "Disc: ";
            // 
            // panelDisc
            // 
            this.panelDisc.Controls.Add(this.cbDisc);
            this.panelDisc.Controls.Add(this.btnEDisc);
            this.panelDisc.Location = new System.Drawing.Point(0, 20);
            this.panelDisc.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panelDisc.Name = "panelDisc";
            this.panelDisc.Size = new System.Drawing.Size(142, 23);
            this.panelDisc.TabIndex = 33;
            // 
            // cbDisc
            // 
            this.cbDisc.FormattingEnabled = true;
            this.cbDisc.Location = new System.Drawing.Point(0, 0);
            this.cbDisc.Margin = new System.Windows.Forms.Padding(0);
            this.cbDisc.Name = "cbDisc";
            this.cbDisc.Size = new System.Drawing.Size(127, 22);
            this.cbDisc.TabIndex = 11;
            // 
            // lblGenre
            // 
            this.lblGenre.AutoSize = true;
            this.lblGenre.Location = new System.Drawing.Point(18, 274);
            this.lblGenre.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblGenre.Name = "lblGenre";
            this.lblGenre.Size = new System.Drawing.Size(48, 14);
            this.lblGenre.TabIndex = 12;
            this.lblGenre.Text = "Genre: ";
            // 
            // panelGenre
            // 
            this.panelGenre.Controls.Add(this.cbGenre);
            this.panelGenre.Controls.Add(this.btnEGenre);
            this.panelGenre.Location = new System.Drawing.Point(18, 294);
            this.panelGenre.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelGenre.Name = "panelGenre";
            this.panelGenre.Size = new System.Drawing.Size(284, 23);
            this.panelGenre.TabIndex = 32;
            // 
            // cbGenre
            // 
            this.cbGenre.FormattingEnabled = true;
            this.cbGenre.Location = new System.Drawing.Point(0, 0);
            this.cbGenre.Margin = new System.Windows.Forms.Padding(0);
            this.cbGenre.Name = "cbGenre";
            this.cbGenre.Size = new System.Drawing.Size(140, 22);
            this.cbGenre.TabIndex = 13;
            // 
            // lblAlbumartist
            // 
            this.lblAlbumartist.AutoSize = true;
            this.lblAlbumartist.Location = new System.Drawing.Point(18, 326);
            this.lblAlbumartist.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblAlbumartist.Name = "lblAlbumartist";
            this.lblAlbumartist.Size = new System.Drawing.Size(76, 14);
            this.lblAlbumartist.TabIndex = 14;
            this.lblAlbumartist.Text = "Albumartist: ";
            // 
            // panelAlbumartist
            // 
            this.panelAlbumartist.Controls.Add(this.cbAlbumartist);
            this.panelAlbumartist.Controls.Add(this.btnEAlbumartist);
            this.panelAlbumartist.Location = new System.Drawing.Point(18, 346);
            this.panelAlbumartist.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelAlbumartist.Name = "panelAlbumartist";
            this.panelAlbumartist.Size = new System.Drawing.Size(284, 23);
            this.panelAlbumartist.TabIndex = 33;
            // 
            // cbAlbumartist
            // 
            this.cbAlbumartist.FormattingEnabled = true;
            this.cbAlbumartist.Location = new System.Drawing.Point(0, 0);
            this.cbAlbumartist.Margin = new System.Windows.Forms.Padding(0);
            this.cbAlbumartist.Name = "cbAlbumartist";
            this.cbAlbumartist.Size = new System.Drawing.Size(140, 22);
            this.cbAlbumartist.TabIndex = 15;
            // 
            // lblComposer
            // 
            this.lblComposer.AutoSize = true;
            this.lblComposer.Location = new System.Drawing.Point(18, 378);
            this.lblComposer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblComposer.Name = "lblComposer";
            this.lblComposer.Size = new System.Drawing.Size(69, 14);
            this.lblComposer.TabIndex = 16;
            this.lblComposer.Text = "Composer: ";
            // 
            // panelComposer
            // 
            this.panelComposer.Controls.Add(this.cbComposer);
            this.panelComposer.Controls.Add(this.btnEComposer);
            this.panelComposer.Location = new System.Drawing.Point(18, 398);
            this.panelComposer.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelComposer.Name = "panelComposer";
            this.panelComposer.Size = new System.Drawing.Size(284, 23);
            this.panelComposer.TabIndex = 34;
            // 
            // cbComposer
            // 
            this.cbComposer.FormattingEnabled = true;
            this.cbComposer.Location = new System.Drawing.Point(0, 0);
            this.cbComposer.Margin = new System.Windows.Forms.Padding(0);
            this.cbComposer.Name = "cbComposer";
            this.cbComposer.Size = new System.Drawing.Size(140, 22);
            this.cbComposer.TabIndex = 17;
            // 
            // lblLyricist
            // 
            this.lblLyricist.AutoSize = true;
            this.lblLyricist.Location = new System.Drawing.Point(18, 430);
            this.lblLyricist.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblLyricist.Name = "lblLyricist";
            this.lblLyricist.Size = new System.Drawing.Size(51, 14);
            this.lblLyricist.TabIndex = 39;
            this.lblLyricist.Text = "Lyricist: ";
            // 
            // panelLyricist
            // 
            this.panelLyricist.Controls.Add(this.cbLyricist);
            this.panelLyricist.Controls.Add(this.btnELyricist);
            this.panelLyricist.Location = new System.Drawing.Point(18, 450);
            this.panelLyricist.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelLyricist.Name = "panelLyricist";
            this.panelLyricist.Size = new System.Drawing.Size(284, 23);
            this.panelLyricist.TabIndex = 35;
            // 
            // cbLyricist
            // 
            this.cbLyricist.FormattingEnabled = true;
            this.cbLyricist.Location = new System.Drawing.Point(0, 0);
            this.cbLyricist.Margin = new System.Windows.Forms.Padding(0);
            this.cbLyricist.Name = "cbLyricist";
            this.cbLyricist.Size = new System.Drawing.Size(140, 22);
            this.cbLyricist.TabIndex = 19;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(18, 482);
            this.lblComment.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(68, 14);
            this.lblComment.TabIndex = 18;
            this.lblComment.Text = "Comment: ";
            // 
            // panelComment
            // 
            this.panelComment.Controls.Add(this.cbComment);
            this.panelComment.Controls.Add(this.btnEComment);
            this.panelComment.Location = new System.Drawing.Point(18, 502);
            this.panelComment.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelComment.Name = "panelComment";
            this.panelComment.Size = new System.Drawing.Size(284, 23);
            this.panelComment.TabIndex = 36;
            // 
            // cbComment
            // 
            this.cbComment.FormattingEnabled = true;
            this.cbComment.Location = new System.Drawing.Point(0, 0);
            this.cbComment.Margin = new System.Windows.Forms.Padding(0);
            this.cbComment.Name = "cbComment";
            this.cbComment.Size = new System.Drawing.Size(140, 22);
            this.cbComment.TabIndex = 21;
            // 
            // lblLyric
            // 
            this.lblLyric.AutoSize = true;
            this.lblLyric.Location = new System.Drawing.Point(18, 534);
            this.lblLyric.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblLyric.Name = "lblLyric";
            this.lblLyric.Size = new System.Drawing.Size(39, 14);
            this.lblLyric.TabIndex = 21;
            this.lblLyric.Text = "Lyric: ";
            // 
            // panelLyric
            // 
            this.panelLyric.Controls.Add(this.cbLyric);
            this.panelLyric.Controls.Add(this.btnLyric);
            this.panelLyric.Controls.Add(this.btnELyric);
            this.panelLyric.Location = new System.Drawing.Point(18, 554);
            this.panelLyric.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.panelLyric.Name = "panelLyric";
            this.panelLyric.Size = new System.Drawing.Size(284, 23);
            this.panelLyric.TabIndex = 37;
            // 
            // cbLyric
            // 
            this.cbLyric.FormattingEnabled = true;
            this.cbLyric.Location = new System.Drawing.Point(0, 0);
            this.cbLyric.Margin = new System.Windows.Forms.Padding(0);
            this.cbLyric.Name = "cbLyric";
            this.cbLyric.Size = new System.Drawing.Size(140, 22);
            this.cbLyric.TabIndex = 23;
            // 
            // panelPicture
            // 
            this.panelPicture.BackColor = System.Drawing.SystemColors.Control;
            this.panelPicture.Controls.Add(this.picBoxPicture);
            this.panelPicture.Controls.Add(this.flowLayoutPanel2);
            this.panelPicture.Location = new System.Drawing.Point(18, 595);
            this.panelPicture.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
            this.panelPicture.Name = "panelPicture";
            this.panelPicture.Size = new System.Drawing.Size(284, 163);
            this.panelPicture.TabIndex = 37;
            // 
            // picBoxPicture
            // 
            this.picBoxPicture.BackColor = System.Drawing.SystemColors.Window;
            this.picBoxPicture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.picBoxPicture.Location = new System.Drawing.Point(0, 0);
            this.picBoxPicture.Margin = new System.Windows.Forms.Padding(0);
            this.picBoxPicture.Name = "picBoxPicture";
            this.picBoxPicture.Size = new System.Drawing.Size(163, 163);
            this.picBoxPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxPicture.TabIndex = 24;
            this.picBoxPicture.TabStop = false;
            this.picBoxPicture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PicBoxPicture_MouseUp);
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.lblPicMimeType);
            this.flowLayoutPanel2.Controls.Add(this.lblPicRatio);
            this.flowLayoutPanel2.Controls.Add(this.lblPicSize);
            this.flowLayoutPanel2.Controls.Add(this.lblPicType);
            this.flowLayoutPanel2.Controls.Add(this.cbOverwritePicture);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(163, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel2.Size = new System.Drawing.Size(121, 163);
            this.flowLayoutPanel2.TabIndex = 21;
            this.flowLayoutPanel2.WrapContents = false;
            this.flowLayoutPanel2.SizeChanged += new System.EventHandler(this.flowLayoutPanel2_SizeChanged);
            // 
            // lblPicMimeType
            // 
            this.flowLayoutPanel2.SetFlowBreak(this.lblPicMimeType, true);
            this.lblPicMimeType.Location = new System.Drawing.Point(6, 3);
            this.lblPicMimeType.Name = "lblPicMimeType";
            this.lblPicMimeType.Size = new System.Drawing.Size(115, 20);
            this.lblPicMimeType.TabIndex = 0;
            this.lblPicMimeType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPicRatio
            // 
            this.flowLayoutPanel2.SetFlowBreak(this.lblPicRatio, true);
            this.lblPicRatio.Location = new System.Drawing.Point(6, 23);
            this.lblPicRatio.Name = "lblPicRatio";
            this.lblPicRatio.Size = new System.Drawing.Size(115, 20);
            this.lblPicRatio.TabIndex = 1;
            this.lblPicRatio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPicSize
            // 
            this.flowLayoutPanel2.SetFlowBreak(this.lblPicSize, true);
            this.lblPicSize.Location = new System.Drawing.Point(6, 43);
            this.lblPicSize.Name = "lblPicSize";
            this.lblPicSize.Size = new System.Drawing.Size(115, 20);
            this.lblPicSize.TabIndex = 2;
            this.lblPicSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPicType
            // 
            this.flowLayoutPanel2.SetFlowBreak(this.lblPicType, true);
            this.lblPicType.Location = new System.Drawing.Point(6, 63);
            this.lblPicType.Name = "lblPicType";
            this.lblPicType.Size = new System.Drawing.Size(115, 20);
            this.lblPicType.TabIndex = 3;
            this.lblPicType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.Controls.Add(this.btnPrePic);
            this.flowLayoutPanel3.Controls.Add(this.lblPicIdx);
            this.flowLayoutPanel3.Controls.Add(this.btnNextPic);
            this.flowLayoutPanel3.Location = new System.Drawing.Point(18, 764);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(168, 29);
            this.flowLayoutPanel3.TabIndex = 24;
            this.flowLayoutPanel3.Visible = false;
            // 
            // btnPrePic
            // 
            this.btnPrePic.Location = new System.Drawing.Point(3, 3);
            this.btnPrePic.Name = "btnPrePic";
            this.btnPrePic.Size = new System.Drawing.Size(30, 23);
            this.btnPrePic.TabIndex = 0;
            this.btnPrePic.Text = "<";
            this.btnPrePic.UseVisualStyleBackColor = true;
            this.btnPrePic.Click += new System.EventHandler(this.btnPrePic_Click);
            // 
            // lblPicIdx
            // 
            this.lblPicIdx.Location = new System.Drawing.Point(39, 3);
            this.lblPicIdx.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblPicIdx.Name = "lblPicIdx";
            this.lblPicIdx.Size = new System.Drawing.Size(90, 23);
            this.lblPicIdx.TabIndex = 1;
            this.lblPicIdx.Text = "1/1";
            this.lblPicIdx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnNextPic
            // 
            this.btnNextPic.Location = new System.Drawing.Point(135, 3);
            this.btnNextPic.Name = "btnNextPic";
            this.btnNextPic.Size = new System.Drawing.Size(30, 23);
            this.btnNextPic.TabIndex = 2;
            this.btnNextPic.Text = ">";
            this.btnNextPic.UseVisualStyleBackColor = true;
            this.btnNextPic.Click += new System.EventHandler(this.btnNextPic_Click);
            // 
            // panelDummy
            // 
            this.panelDummy.Location = new System.Drawing.Point(15, 796);
            this.panelDummy.Margin = new System.Windows.Forms.Padding(0);
            this.panelDummy.Name = "panelDummy";
            this.panelDummy.Size = new System.Drawing.Size(143, 20);
            this.panelDummy.TabIndex = 38;
            // 
            // listView1
            // 
            this.listView1.AllowDrop = true;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.LabelEdit = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Margin = new System.Windows.Forms.Padding(0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1263, 806);
            this.listView1.TabIndex = 31;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.FlushConsumer += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnRightClick);
            this.listView1.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView1_AfterLabelEdit);
            this.listView1.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listView1_BeforeLabelEdit);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
            this.listView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView1_DragDrop);
            this.listView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView1_DragEnter);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterToolStripStatusLabel,
            this.filterToolStripTextBox,
            this.filterToolStripDropDownButton});
            this.statusStrip2.Location = new System.Drawing.Point(0, 806);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(1263, 27);
            this.statusStrip2.SizingGrip = false;
            this.statusStrip2.TabIndex = 32;
            this.statusStrip2.Text = "statusStrip2";
            this.statusStrip2.SizeChanged += new System.EventHandler(this.statusStrip2_SizeChanged);
            // 
            // filterToolStripStatusLabel
            // 
            this.filterToolStripStatusLabel.Name = "filterToolStripStatusLabel";
            this.filterToolStripStatusLabel.Size = new System.Drawing.Size(39, 22);
            this.filterToolStripStatusLabel.Text = "Filter:";
            // 
            // filterToolStripTextBox
            // 
            this.filterToolStripTextBox.AutoSize = false;
            this.filterToolStripTextBox.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.filterToolStripTextBox.Name = "filterToolStripTextBox";
            this.filterToolStripTextBox.Size = new System.Drawing.Size(500, 21);
            this.filterToolStripTextBox.TextChanged += new System.EventHandler(this.filterToolStripTextBox_TextChanged);
            // 
            // filterToolStripDropDownButton
            // 
            this.filterToolStripDropDownButton.AutoSize = false;
            this.filterToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.filterToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("filterToolStripDropDownButton.Image")));
            this.filterToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.filterToolStripDropDownButton.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.filterToolStripDropDownButton.Name = "filterToolStripDropDownButton";
            this.filterToolStripDropDownButton.Size = new System.Drawing.Size(100, 21);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.seledFilesToolStripStatusLabel,
            this.toolSeparator1,
            this.allFilesToolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 833);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1263, 23);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // seledFilesToolStripStatusLabel
            // 
            this.seledFilesToolStripStatusLabel.AutoSize = false;
            this.seledFilesToolStripStatusLabel.Name = "seledFilesToolStripStatusLabel";
            this.seledFilesToolStripStatusLabel.Size = new System.Drawing.Size(190, 18);
            this.seledFilesToolStripStatusLabel.Text = "0 (00:00:00 0Byte) ";
            this.seledFilesToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolSeparator1
            // 
            this.toolSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.toolSeparator1.Name = "toolSeparator1";
            this.toolSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // allFilesToolStripStatusLabel
            // 
            this.allFilesToolStripStatusLabel.Name = "allFilesToolStripStatusLabel";
            this.allFilesToolStripStatusLabel.Size = new System.Drawing.Size(118, 18);
            this.allFilesToolStripStatusLabel.Text = "0 (00:00:00 0Byte) ";
            this.allFilesToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1589, 906);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.Text = "Music Tag";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pictureBoxContextMenuStrip.ResumeLayout(false);
            this.listViewColumnContextMenuStrip.ResumeLayout(false);
            this.listViewItemContextMenuStrip.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panelTitle.ResumeLayout(false);
            this.panelArtist.ResumeLayout(false);
            this.panelAlbum.ResumeLayout(false);
            this.panelYear.ResumeLayout(false);
            this.panelTrackDisc.ResumeLayout(false);
            this.panelTrack1.ResumeLayout(false);
            this.panelTrack1.PerformLayout();
            this.panelTrack.ResumeLayout(false);
            this.panelDisc1.ResumeLayout(false);
            this.panelDisc1.PerformLayout();
            this.panelDisc.ResumeLayout(false);
            this.panelGenre.ResumeLayout(false);
            this.panelAlbumartist.ResumeLayout(false);
            this.panelComposer.ResumeLayout(false);
            this.panelLyricist.ResumeLayout(false);
            this.panelComment.ResumeLayout(false);
            this.panelLyric.ResumeLayout(false);
            this.panelPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxPicture)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
