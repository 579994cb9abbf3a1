using System.Configuration;

namespace MusicTagWinApp.Properties
{
    /// <summary>
    /// The user's settings, kept by the default provider in the user's user.config and read back
    /// on the next start. Settings.Default.Save() writes them.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so that reads and writes from several threads are
        /// serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        /// <summary>
        /// Every user setting is set to its value first: Mono's provider writes a setting that
        /// still holds its default as blank, and a text setting then comes back blank.
        /// </summary>
        public override void Save()
        {
            // Only user-scoped settings are touched. The application-scoped ones further down have
            // no setter and come from MusicTagWinApp.exe.config.
            foreach (SettingsProperty property in Properties)
                if (property.Attributes.Contains(typeof(UserScopedSettingAttribute)))
                    this[property.Name] = this[property.Name];
            // Writes the user's user.config. Nothing is stored until this runs.
            base.Save();
        }

        /// <summary>
        /// 0 until a version code has been stored.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LastVersionCode { get => (int)this[nameof(LastVersionCode)]; set => this[nameof(LastVersionCode)] = value; }

        /// <summary>
        /// A semicolon-separated list of lowercase extensions, each with its leading dot.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue(".aac;.aiff;.aif;.aifc;.ape;.dff;.dsf;.flac;.mpc;.mp3;.mp4;.m4a;.ogg;.opus;.tak;.wav;.wma;.wv")]
        public string RestrictFileExts { get => (string)this[nameof(RestrictFileExts)]; set => this[nameof(RestrictFileExts)] = value; }

        /// <summary>
        /// Blank until a position and size have been saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string MainFormPosSizeInfo { get => (string)this[nameof(MainFormPosSizeInfo)]; set => this[nameof(MainFormPosSizeInfo)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SortSetting { get => (string)this[nameof(SortSetting)]; set => this[nameof(SortSetting)] = value; }

        /// <summary>The file list's columns (JSON of SetterObject.ColumnHeaderInfo); blank gives the default ones.</summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ColumnHeaderInfos { get => (string)this[nameof(ColumnHeaderInfos)]; set => this[nameof(ColumnHeaderInfos)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string Language { get => (string)this[nameof(Language)]; set => this[nameof(Language)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FilterListViewType { get => (string)this[nameof(FilterListViewType)]; set => this[nameof(FilterListViewType)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string FilterListViewKeyword { get => (string)this[nameof(FilterListViewKeyword)]; set => this[nameof(FilterListViewKeyword)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool OverwritePictureboxPicture { get => (bool)this[nameof(OverwritePictureboxPicture)]; set => this[nameof(OverwritePictureboxPicture)] = value; }

        /// <summary>
        /// A text value; the default is "AUTO".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("AUTO")]
        public string PictureFormatLimits { get => (string)this[nameof(PictureFormatLimits)]; set => this[nameof(PictureFormatLimits)] = value; }

        /// <summary>
        /// In kilobytes: 10000 is about 10 MB.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("10000")]
        public int PictureSizeLimitsKB { get => (int)this[nameof(PictureSizeLimitsKB)]; set => this[nameof(PictureSizeLimitsKB)] = value; }

        [UserScopedSetting, DefaultSettingValue("800")]
        public int PictureResolutionLimits { get => (int)this[nameof(PictureResolutionLimits)]; set => this[nameof(PictureResolutionLimits)] = value; }

        /// <summary>
        /// An encoding name, "utf-8" by default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("utf-8")]
        public string SaveLrcFileDefaultEncoding { get => (string)this[nameof(SaveLrcFileDefaultEncoding)]; set => this[nameof(SaveLrcFileDefaultEncoding)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SaveLrcWhileSaveTags { get => (bool)this[nameof(SaveLrcWhileSaveTags)]; set => this[nameof(SaveLrcWhileSaveTags)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SaveTagsKeepUpdateTime { get => (bool)this[nameof(SaveTagsKeepUpdateTime)]; set => this[nameof(SaveTagsKeepUpdateTime)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AlwaysShowIconInNofiArea { get => (bool)this[nameof(AlwaysShowIconInNofiArea)]; set => this[nameof(AlwaysShowIconInNofiArea)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool MinimizeToNotiArea { get => (bool)this[nameof(MinimizeToNotiArea)]; set => this[nameof(MinimizeToNotiArea)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CheckForUpdatesOnStartup { get => (bool)this[nameof(CheckForUpdatesOnStartup)]; set => this[nameof(CheckForUpdatesOnStartup)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string IgnoreCheckSpecAppVersion { get => (string)this[nameof(IgnoreCheckSpecAppVersion)]; set => this[nameof(IgnoreCheckSpecAppVersion)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string PictureInfo_SourceItemList { get => (string)this[nameof(PictureInfo_SourceItemList)]; set => this[nameof(PictureInfo_SourceItemList)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LyricInfo_SourceItemList { get => (string)this[nameof(LyricInfo_SourceItemList)]; set => this[nameof(LyricInfo_SourceItemList)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string CombTagsInfo_SourceItemList { get => (string)this[nameof(CombTagsInfo_SourceItemList)]; set => this[nameof(CombTagsInfo_SourceItemList)] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string AutoMatchTagsCondition { get => (string)this[nameof(AutoMatchTagsCondition)]; set => this[nameof(AutoMatchTagsCondition)] = value; }

        /// <summary>
        /// The default is 3 threads.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3")]
        public int AutoMatchTagsWebSearchThreadCount { get => (int)this[nameof(AutoMatchTagsWebSearchThreadCount)]; set => this[nameof(AutoMatchTagsWebSearchThreadCount)] = value; }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DontDownloadLyricWithInstrumentInTitle { get => (bool)this[nameof(DontDownloadLyricWithInstrumentInTitle)]; set => this[nameof(DontDownloadLyricWithInstrumentInTitle)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LyricDownload_ReformatTimetag { get => (bool)this[nameof(LyricDownload_ReformatTimetag)]; set => this[nameof(LyricDownload_ReformatTimetag)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LyricDownload_RemoveTimetag { get => (bool)this[nameof(LyricDownload_RemoveTimetag)]; set => this[nameof(LyricDownload_RemoveTimetag)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LyricDownload_DeleteLinesOfBlankText { get => (bool)this[nameof(LyricDownload_DeleteLinesOfBlankText)]; set => this[nameof(LyricDownload_DeleteLinesOfBlankText)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LyricDownload_DeleteHeadTag { get => (bool)this[nameof(LyricDownload_DeleteHeadTag)]; set => this[nameof(LyricDownload_DeleteHeadTag)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LyricDownload_DownloadTrans_Enable { get => (bool)this[nameof(LyricDownload_DownloadTrans_Enable)]; set => this[nameof(LyricDownload_DownloadTrans_Enable)] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LyricDownload_DownloadTrans_DontDownloadOrigLyric { get => (bool)this[nameof(LyricDownload_DownloadTrans_DontDownloadOrigLyric)]; set => this[nameof(LyricDownload_DownloadTrans_DontDownloadOrigLyric)] = value; }

        /// <summary>
        /// Stored as a plain int; 0 is the default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LyricDownload_DownloadTrans_LyricFormat { get => (int)this[nameof(LyricDownload_DownloadTrans_LyricFormat)]; set => this[nameof(LyricDownload_DownloadTrans_LyricFormat)] = value; }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int LyricDownload_DownloadTrans_ChineseConvMode { get => (int)this[nameof(LyricDownload_DownloadTrans_ChineseConvMode)]; set => this[nameof(LyricDownload_DownloadTrans_ChineseConvMode)] = value; }

        /// <summary>
        /// Blank: the web sources and the update check use the services' own addresses. Set (in
        /// MusicTagWinApp.exe.config, e.g. http://127.0.0.1:8765): every request goes to this
        /// address instead, with the service's host as the first path segment (stubs/WebServer).
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string WebBaseUrl => (string)this[nameof(WebBaseUrl)];

        /// <summary>What joins the artist names of a credit (older versions joined them with a fixed "/").</summary>
        [ApplicationScopedSetting, DefaultSettingValue("/")]
        public string ConnectorsArtists => (string)this[nameof(ConnectorsArtists)];

        /// <summary>The API key the Last.fm cover source sends.</summary>
        [ApplicationScopedSetting, DefaultSettingValue("")]
        public string LastfmApiKey => (string)this[nameof(LastfmApiKey)];
    }
}
