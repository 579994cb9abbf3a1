/*
 * Sets up a Windows Forms window and the process-wide file-type tables it relies on. The static
 * constructor runs once, before the type is first used. It builds the table that maps extensions
 * to tag types, filters that table through the saved extension setting into EnabledFileTypes, and
 * changes the thread pool and TLS settings for the whole process. The instance constructor creates
 * the per-form lookup collections, stores the command-line arguments and then runs a fixed
 * sequence of setup calls. Static fields are shared by every instance, while the collections and
 * the numbered designer controls belong to a single form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using MusicTag.Bridges;
using MusicTag.Dispatcher;
using MusicTag.Maps;
using MusicTagWinApp;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.States;

namespace MusicTag.Readers{
    internal partial class StateAuthenticationReader : Form
    {
        /// <summary>
        /// Reads the embedded resources of this form type; it is created first in the constructor,
        /// so it exists before any setup call runs.
        /// </summary>
        private ComponentResourceManager resources;
        /// <summary>
        /// Shared by all instances and null until SetStartupSpec assigns it; it can be set only
        /// inside this class but read from anywhere through GetStartupSpec.
        /// </summary>
        private static string startupSpec;
        /// <summary>
        /// Filled once in the static constructor from
        /// CollectionAuthenticationDispatcher.CustomizeFactory and shared by every form instance.
        /// </summary>
        private static readonly List<CollectionAuthenticationDispatcher.ColumnHeaderInfo> columnHeaderInfos;
        /// <summary>
        /// The subset of FileTypesByExtension whose keys appear in the saved RestrictFileExts
        /// setting; it is public and static, so any code can change it for the whole process.
        /// </summary>
        public static Dictionary<string, string> EnabledFileTypes;
        /// <summary>
        /// 图标集
        /// </summary>
        private readonly ImageList imageList;
        /// <summary>
        /// Combo boxes looked up by a string key.
        /// </summary>
        private readonly Dictionary<string, ComboBox> tagComboBoxes;
        /// <summary>
        /// Pairs each label with an EventHandler under one key, so the handler stays reachable next
        /// to the label it belongs to.
        /// </summary>
        private readonly Dictionary<string, (Label label, EventHandler handler)> labelHandlers;
        /// <summary>
        /// For each key, holds a string-to-int map together with a list of value and status pairs.
        /// </summary>
        private readonly Dictionary<string, (Dictionary<string, int> indexes, List<(string value, bool status)> values)> tagValueIndexes;
        /// <summary>
        /// List view rows, each carrying a flag for whether it has been edited.
        /// </summary>
        private readonly List<(ListViewItem item, bool edited)> listItems;
        /// <summary>
        /// Field names in a fixed order, assigned once in the constructor.
        /// </summary>
        private readonly string[] columnFields;
        private string filterText;
        private Button[] buttons;
        private ListViewFileSetting lastFileSetting;
        private SchemaPrinterConsumer printerConsumer;
        private List<SchemaPrinterConsumer.RequestGetterID> requestIds;
        private bool saveState;
        private int recordCount;
        private readonly MapperStatus mapperStatus;
        private bool autoAdjust;
        private bool loaded;
        /// <summary>
        /// 命令行启动的选项
        /// </summary>
        private readonly string[] startupArgs;
        /// <summary>
        /// Maps a dotted, lower-case extension to a tag type name. Several extensions share one
        /// type: .aif, .aifc and .aiff all map to AIFF, and .mp4 and .m4a both map to MP4. The
        /// dictionary uses the default case-sensitive comparer, so ".MP3" does not match ".mp3".
        /// </summary>
        public static readonly Dictionary<string, string> FileTypesByExtension;
        private FormPosSizeInfo formPosSize;
        private TagPoolTask.SortSetting sortSetting;
        private int pageCount;
        private int replaceGroupCount;
        private int ruleRowCount;
        private bool sorting;
        /// <summary>
        /// 主窗状态
        /// </summary>
        private FormWindowState lastWindowState;
        /// <summary>
        /// Container for designer-created components; the numbered fields that follow hold the
        /// form's menus, toolbars, panels, labels, combo boxes, buttons, timers, dialogs and tray
        /// icon.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator3;
        private StrategyDefinitionAttribute strategyDefinitionAttribute1;
        private FlowLayoutPanel flowLayoutPanel1;
        private Label label1;
        private ComboBox comboBox1;
        private Label label2;
        private ComboBox comboBox2;
        private Label label3;
        private ComboBox comboBox3;
        private Label label4;
        private ComboBox comboBox4;
        private Label label5;
        private ComboBox comboBox5;
        private Label label6;
        private ComboBox comboBox6;
        private Label label7;
        private ComboBox comboBox7;
        private Label label8;
        private ComboBox comboBox8;
        private PictureBox pictureBox1;
        private OpenFileDialog openFileDialog1;
        private Label label9;
        private ComboBox comboBox9;
        private FlowLayoutPanel flowLayoutPanel2;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripButton toolStripButton2;
        private FlowLayoutPanel flowLayoutPanel3;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private FlowLayoutPanel flowLayoutPanel4;
        private Button button1;
        private Label label14;
        private Button button2;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem14;
        private FlowLayoutPanel flowLayoutPanel5;
        private Button button3;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripMenuItem toolStripMenuItem17;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem toolStripMenuItem18;
        private ToolStripMenuItem toolStripMenuItem19;
        private ToolStripMenuItem toolStripMenuItem20;
        private ToolStripMenuItem toolStripMenuItem21;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem22;
        private ToolStripButton toolStripButton4;
        private ToolStripMenuItem toolStripMenuItem23;
        private ToolStripMenuItem toolStripMenuItem24;
        private ToolStripMenuItem toolStripMenuItem25;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton5;
        private ToolStripMenuItem toolStripMenuItem26;
        private ToolStripMenuItem toolStripMenuItem27;
        private ToolStripButton toolStripButton6;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem toolStripMenuItem28;
        private FlowLayoutPanel flowLayoutPanel6;
        private Button button4;
        private FlowLayoutPanel flowLayoutPanel7;
        private Button button5;
        private FlowLayoutPanel flowLayoutPanel8;
        private Button button6;
        private FlowLayoutPanel flowLayoutPanel9;
        private Button button7;
        private FlowLayoutPanel flowLayoutPanel10;
        private Button button8;
        private FlowLayoutPanel flowLayoutPanel11;
        private Button button9;
        private FlowLayoutPanel flowLayoutPanel12;
        private Button button10;
        private FlowLayoutPanel flowLayoutPanel13;
        private Button button11;
        private Button button12;
        private ToolStripButton toolStripButton7;
        private ToolStripSeparator toolStripSeparator7;
        private CheckBox checkBox1;
        private ToolTip toolTip1;
        private ToolStripMenuItem toolStripMenuItem29;
        private ToolStripMenuItem toolStripMenuItem30;
        private ToolStripMenuItem toolStripMenuItem31;
        private ToolStripMenuItem toolStripMenuItem32;
        private ToolStripMenuItem toolStripMenuItem33;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripSplitButton toolStripSplitButton2;
        private ToolStripMenuItem toolStripMenuItem34;
        private ToolStripSplitButton toolStripSplitButton3;
        private ToolStripMenuItem toolStripMenuItem35;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton toolStripButton8;
        private ToolStripMenuItem toolStripMenuItem36;
        private ToolStripButton toolStripButton9;
        private ToolStripMenuItem toolStripMenuItem37;
        private ToolStripButton toolStripButton10;
        private ToolStripSeparator toolStripSeparator9;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem toolStripMenuItem38;
        private ContextMenuStrip contextMenuStrip3;
        private ToolStripMenuItem toolStripMenuItem39;
        private ToolStripMenuItem toolStripMenuItem40;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem toolStripMenuItem41;
        private ToolStripMenuItem toolStripMenuItem42;
        private ToolStripMenuItem toolStripMenuItem43;
        private ToolStripMenuItem toolStripMenuItem44;
        private ToolStripMenuItem toolStripMenuItem45;
        private Timer timer1;
        private ToolStripMenuItem toolStripMenuItem46;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripSeparator toolStripSeparator11;
        private Param param1;
        private ToolStripMenuItem toolStripMenuItem47;
        private ToolStripMenuItem toolStripMenuItem48;
        private ToolStripMenuItem toolStripMenuItem49;
        private ToolStripMenuItem toolStripMenuItem50;
        private ToolStripMenuItem toolStripMenuItem51;
        private ToolStripMenuItem toolStripMenuItem52;
        private ToolStripMenuItem toolStripMenuItem53;
        private ToolStripMenuItem toolStripMenuItem54;
        private ToolStripMenuItem toolStripMenuItem55;
        private ToolStripMenuItem toolStripMenuItem56;
        private ToolStripMenuItem toolStripMenuItem57;
        private ToolStripMenuItem toolStripMenuItem58;
        private ToolStripMenuItem toolStripMenuItem59;
        private ToolStripMenuItem toolStripMenuItem60;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSplitButton toolStripSplitButton4;
        private ToolStripMenuItem toolStripMenuItem61;
        private ToolStripMenuItem toolStripMenuItem62;
        private ToolStripMenuItem toolStripMenuItem63;
        private ToolStripMenuItem toolStripMenuItem64;
        private ToolStripMenuItem toolStripMenuItem65;
        private ToolStripMenuItem toolStripMenuItem66;
        private ToolStripButton toolStripButton11;
        private ToolStripMenuItem toolStripMenuItem67;
        private ToolStripButton toolStripButton12;
        private ToolStripButton toolStripButton13;
        private Timer timer2;
        private Panel panel1;
        private ToolStripButton toolStripButton14;
        private ToolStripMenuItem toolStripMenuItem68;
        private ToolStripMenuItem toolStripMenuItem69;
        private ToolStripMenuItem toolStripMenuItem70;
        private ToolStripButton toolStripButton15;
        private ToolStripMenuItem toolStripMenuItem71;
        private ToolStripMenuItem toolStripMenuItem72;
        private ToolStripButton toolStripButton16;
        private FlowLayoutPanel flowLayoutPanel14;
        private FlowLayoutPanel flowLayoutPanel15;
        private Label label15;
        private FlowLayoutPanel flowLayoutPanel16;
        private ComboBox comboBox10;
        private Button button13;
        private FlowLayoutPanel flowLayoutPanel17;
        private Label label16;
        private FlowLayoutPanel flowLayoutPanel18;
        private ComboBox comboBox11;
        private Button button14;
        private Label label17;
        private FlowLayoutPanel flowLayoutPanel19;
        private ComboBox comboBox12;
        private Button button15;
        private StatusStrip statusStrip2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripTextBox toolStripTextBox1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private Timer timer3;
        private ToolStripMenuItem toolStripMenuItem73;
        private Timer timer4;
        private Timer timer5;
        private ToolStripDropDownButton toolStripDropDownButton2;
        private ToolStripMenuItem toolStripMenuItem74;
        private ToolStripMenuItem toolStripMenuItem75;
        private ToolStripMenuItem toolStripMenuItem76;
        private ToolStripMenuItem toolStripMenuItem77;
        private ToolStripMenuItem toolStripMenuItem78;
        private ToolStripDropDownButton toolStripDropDownButton3;
        private ToolStripMenuItem toolStripMenuItem79;
        private ToolStripMenuItem toolStripMenuItem80;
        private ToolStripMenuItem toolStripMenuItem81;
        private ToolStripMenuItem toolStripMenuItem82;
        private ToolStripMenuItem toolStripMenuItem83;
        private ToolStripMenuItem toolStripMenuItem84;
        private ToolStripMenuItem toolStripMenuItem85;
        private ToolStripMenuItem toolStripMenuItem86;
        private ToolStripMenuItem toolStripMenuItem87;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip4;
        private ToolStripMenuItem toolStripMenuItem88;
        private ToolStripMenuItem toolStripMenuItem89;

        /// <summary>
        /// The setter is private and the getter is public, so only this class can change the shared
        /// spec while other code can read it.
        /// </summary>
        private static void SetStartupSpec(string spec)
        {
            startupSpec = spec;
        }

        public static string GetStartupSpec()
        {
            return startupSpec;
        }

        /// <summary>
        /// Returns the shared static list itself, not a copy, so any change a caller makes is seen
        /// by every instance.
        /// </summary>
        private static List<CollectionAuthenticationDispatcher.ColumnHeaderInfo> GetColumnHeaderInfos() => columnHeaderInfos;

        private ImageList GetImageList() => imageList;

        private Dictionary<string, ComboBox> GetTagComboBoxes() => tagComboBoxes;

        private Dictionary<string, (Label label, EventHandler handler)> LabelHandlers => labelHandlers;

        private Dictionary<string, (Dictionary<string, int> indexes, List<(string value, bool status)> values)> GetTagValueIndexes() => tagValueIndexes;

        private List<(ListViewItem item, bool edited)> ListItems => listItems;

        private string[] GetColumnFields() => columnFields;

        private string GetFilterText() => filterText;

        private void SetFilterText(string item) => filterText = item;

        private void SetButtons(Button[] init) => buttons = init;

        private Button[] GetButtons() => buttons;

        private void SetLastFileSetting(ListViewFileSetting last) => lastFileSetting = last;

        private ListViewFileSetting GetLastFileSetting() => lastFileSetting;

        private MapperStatus GetMapperStatus() => mapperStatus;

        private string[] GetStartupArgs() => startupArgs;

        /// <summary>
        /// Runs once per process before the first use of the type. FileTypesByExtension must be
        /// built before the settings filter below, because the filter looks up each saved extension
        /// in it.
        /// </summary>
        static StateAuthenticationReader()
        {
            columnHeaderInfos = CollectionAuthenticationDispatcher.CustomizeFactory();
            FileTypesByExtension = new Dictionary<string, string>
            {
                { ".aac", "AAC" },
                { ".aiff", "AIFF" },
                { ".aif", "AIFF" },
                { ".aifc", "AIFF" },
                { ".ape", "APE" },
                { ".dff", "DFF" },
                { ".dsf", "DSF" },
                { ".flac", "FLAC" },
                { ".mpc", "MPC" },
                { ".mp3", "MPEG" },
                { ".mp4", "MP4" },
                { ".m4a", "MP4" },
                { ".ogg", "OGG" },
                { ".opus", "OPUS" },
                { ".tak", "TAK" },
                { ".wav", "WAV" },
                { ".wma", "ASF" },
                { ".wv", "WAVPACK" }
            };
            // Starts empty on every run and is rebuilt from the current setting, so entries do not
            // carry over from an earlier run.
            EnabledFileTypes = new Dictionary<string, string>();
            // Only when the stored version code is below 12, .aac and .tak are added to the saved
            // list if they are missing. The list is sorted and an empty entry is appended, so the
            // joined string ends with ';'. For example, ".mp3;.flac;" splits to [.mp3, .flac],
            // gains .aac and .tak, sorts to [.aac, .flac, .mp3, .tak] and is stored as
            // ".aac;.flac;.mp3;.tak;".
            if (Settings.Default.LastVersionCode < 12)
            {
                // RemoveEmptyEntries drops the blank entry left by a trailing ';', so the Contains
                // checks and the sort see only real extensions.
                List<string> exts = Settings.Default.RestrictFileExts.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (!exts.Contains(".aac"))
                {
                    exts.Add(".aac");
                }
                if (!exts.Contains(".tak"))
                {
                    exts.Add(".tak");
                }
                exts.Sort();
                // The empty entry only gives the joined string its trailing separator; the split
                // below uses RemoveEmptyEntries again, so it never becomes an extension key.
                exts.Add("");
                Settings.Default.RestrictFileExts = string.Join(";", exts);
            }
            // The saved setting is split the same way, and the lambda handles each extension it
            // receives. Unknown extensions are skipped, and the ContainsKey check stops
            // Dictionary.Add from throwing when the setting lists an extension twice, as in
            // ".mp3;.mp3".
            ProccesorAlgoBridge.QueryFactory<string>(Settings.Default.RestrictFileExts.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), ext =>
            {
                if (FileTypesByExtension.TryGetValue(ext, out string fileType) && !EnabledFileTypes.ContainsKey(ext))
                {
                    EnabledFileTypes.Add(ext, fileType);
                }
            });
            // Raises the thread pool's minimum worker and I/O completion threads to 20, so the
            // pool creates up to 20 threads on demand without its usual injection delay; this
            // applies to the whole process.
            System.Threading.ThreadPool.SetMinThreads(20, 20);
            // Assigning, rather than OR-ing in, replaces the protocol set, so connections made
            // through ServicePointManager in this process offer only TLS 1.2.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        public StateAuthenticationReader(params string[] args)
        {
            // The resource manager and every lookup collection are created before ValidateList and
            // the later setup calls, so those fields are already non-null when the calls run.
            resources = new ComponentResourceManager(typeof(StateAuthenticationReader));
            imageList = new ImageList();
            tagComboBoxes = new Dictionary<string, ComboBox>();
            labelHandlers = new Dictionary<string, (Label label, EventHandler handler)>();
            tagValueIndexes = new Dictionary<string, (Dictionary<string, int> indexes, List<(string value, bool status)> values)>();
            listItems = new List<(ListViewItem item, bool edited)>();
            // Fourteen field names in a fixed order, from filename and filedir through comment.
            columnFields = new[] { "filename", "filedir", "tagtypes", "title", "artist", "album", "year", "trackstr", "discstr", "genre", "albumartist", "composer", "lyricist", "comment" };
            // Starts as a non-null string, so GetFilterText does not return null before
            // SetFilterText is first called.
            filterText = "";
            // Runs before startupArgs is assigned, so startupArgs is still null while this call
            // executes.
            ValidateList(this);
            startupArgs = args;
            // mapperStatus is readonly and receives a reference to this form, which is not yet
            // fully constructed at this point.
            mapperStatus = new MapperStatus(this);
            // The remaining setup calls run in this fixed order on the same form, after all the
            // collections and startupArgs are in place; CollectItem is given a null argument.
            InitInitializer();
            InsertItem();
            ChangeItem();
            UpdateItem();
            NewItem();
            AssetItem();
            CollectItem(null);
            CustomizeItem();
            ConcatItem();
        }
    }
}
