using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using MusicTagWinApp.ChineseUtils;

namespace MusicTagWinApp.Properties
{
    /// <summary>
    /// The program's texts (Resources.resx, with zh-Hans and zh-Hant variants picked by the UI
    /// culture), its menu images and icon, and the two Chinese conversion tables.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created on first use and then reused. The check is not locked, so two threads at once
        /// may each build a manager.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// The manager of Resources.resx. Field names ("title", "artist", "any" ...) are looked up
        /// through it by key.
        /// </summary>
        internal static ResourceManager ExcludeProducer => resourceMan ??= new ResourceManager("MusicTagWinApp.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// ResourceManager.GetString reads the current UI culture at each call and returns null for
        /// a key that no culture has. Renaming a member therefore needs the same key renamed in
        /// Resources.resx.
        /// </summary>
        private static string Text(string name) => ExcludeProducer.GetString(name);

        /// <summary>
        /// Nothing is cached. Each of these looks its key up again, so text fetched after a change
        /// of UI culture follows the new culture.
        /// </summary>
        internal static string AddMap() => Text(nameof(AddMap));
        internal static string ApplyTagsResult => Text(nameof(ApplyTagsResult));
        internal static string AssetMap() => Text(nameof(AssetMap));
        internal static string CalculateDecorator() => Text(nameof(CalculateDecorator));
        internal static string CallPredicate() => Text(nameof(CallPredicate));
        internal static string Cancel => Text(nameof(Cancel));
        internal static string ChangeContainer() => Text(nameof(ChangeContainer));
        internal static string ClonePredicate() => Text(nameof(ClonePredicate));
        internal static string CollectDic() => Text(nameof(CollectDic));
        internal static string CompareDecorator() => Text(nameof(CompareDecorator));
        internal static string ComputeDecorator() => Text(nameof(ComputeDecorator));
        internal static string ComputePredicate() => Text(nameof(ComputePredicate));
        internal static string ComputeRequest() => Text(nameof(ComputeRequest));
        internal static string ConcatDecorator() => Text(nameof(ConcatDecorator));
        internal static string ConnectPredicate() => Text(nameof(ConnectPredicate));
        internal static string CountMap() => Text(nameof(CountMap));
        internal static string CreateDic() => Text(nameof(CreateDic));
        internal static string CustomizeDecorator() => Text(nameof(CustomizeDecorator));
        internal static string CustomizeMap() => Text(nameof(CustomizeMap));
        internal static string CustomizeProducer() => Text(nameof(CustomizeProducer));
        internal static string DefineMap() => Text(nameof(DefineMap));
        internal static string DeleteDic() => Text(nameof(DeleteDic));
        internal static string DestroyProducer() => Text(nameof(DestroyProducer));
        internal static string DontDownloadLyricWithInstrumentInTitle => Text(nameof(DontDownloadLyricWithInstrumentInTitle));
        internal static string ExcludeDic() => Text(nameof(ExcludeDic));
        internal static string FailedWhileSave => Text(nameof(FailedWhileSave));
        internal static string FailedWhileSaveLyrics => Text(nameof(FailedWhileSaveLyrics));
        internal static string FillDic() => Text(nameof(FillDic));
        internal static string FlushMap() => Text(nameof(FlushMap));
        internal static string ForgotDecorator() => Text(nameof(ForgotDecorator));
        internal static string GetDic() => Text(nameof(GetDic));
        internal static string IncludeMap() => Text(nameof(IncludeMap));
        internal static string InitDic() => Text(nameof(InitDic));
        internal static string InstantiateMap() => Text(nameof(InstantiateMap));
        internal static string InterruptDecorator() => Text(nameof(InterruptDecorator));
        internal static string Item => Text(nameof(Item));
        internal static string ListDic() => Text(nameof(ListDic));
        internal static string ListProducer() => Text(nameof(ListProducer));
        internal static string LoginDecorator() => Text(nameof(LoginDecorator));
        internal static string LogoutMap() => Text(nameof(LogoutMap));
        internal static string MapRequest() => Text(nameof(MapRequest));
        internal static string MoveDic() => Text(nameof(MoveDic));
        internal static string NewDefinition() => Text(nameof(NewDefinition));
        internal static string NewMap() => Text(nameof(NewMap));
        internal static string OK => Text(nameof(OK));
        internal static string OrderRequest() => Text(nameof(OrderRequest));
        internal static string PatchDic() => Text(nameof(PatchDic));
        internal static string PopDecorator() => Text(nameof(PopDecorator));
        internal static string PopMap() => Text(nameof(PopMap));
        internal static string PostMap() => Text(nameof(PostMap));
        internal static string PublishDic() => Text(nameof(PublishDic));
        internal static string RateDic() => Text(nameof(RateDic));
        internal static string ReadDic() => Text(nameof(ReadDic));
        internal static string RemoveDic() => Text(nameof(RemoveDic));
        internal static string ResetDecorator() => Text(nameof(ResetDecorator));
        internal static string ResolveMap() => Text(nameof(ResolveMap));
        internal static string RestartDic() => Text(nameof(RestartDic));
        internal static string ResultStatus => Text(nameof(ResultStatus));
        internal static string RevertMap() => Text(nameof(RevertMap));
        internal static string RunDic() => Text(nameof(RunDic));
        internal static string SaveTagsResult => Text(nameof(SaveTagsResult));
        internal static string SaveToFile => Text(nameof(SaveToFile));
        internal static string SaveToTag => Text(nameof(SaveToTag));
        internal static string SaveToTagAndFile => Text(nameof(SaveToTagAndFile));
        internal static string SavingTags => Text(nameof(SavingTags));
        internal static string SearchProducerByWebsite() => Text(nameof(SearchProducerByWebsite));
        internal static string SelectDic() => Text(nameof(SelectDic));
        internal static string SetDecorator() => Text(nameof(SetDecorator));
        internal static string SetFacade() => Text(nameof(SetFacade));
        internal static string SetupMap() => Text(nameof(SetupMap));
        internal static string SomeFilesFailed => Text(nameof(SomeFilesFailed));
        internal static string SortMap() => Text(nameof(SortMap));
        internal static string SortProducer() => Text(nameof(SortProducer));
        internal static string StartDic() => Text(nameof(StartDic));
        internal static string StopMap() => Text(nameof(StopMap));
        internal static string Successfully => Text(nameof(Successfully));
        internal static string TestMap() => Text(nameof(TestMap));
        internal static string Unknown => Text(nameof(Unknown));
        // Message box titles (DatabaseMapper) and the mark of a changed field label.
        internal static string Information => Text(nameof(Information));
        internal static string Warning => Text(nameof(Warning));
        internal static string Confirm => Text(nameof(Confirm));
        internal static string Modified => Text(nameof(Modified));
        internal static string ValidateDic() => Text(nameof(ValidateDic));
        internal static string ViewMap() => Text(nameof(ViewMap));
        internal static string VisitDecorator() => Text(nameof(VisitDecorator));
        internal static string WritePictureFailDueToRevertPictureModification => Text(nameof(WritePictureFailDueToRevertPictureModification));
        internal static string album => Text(nameof(album));
        internal static string artist => Text(nameof(artist));
        internal static string overwrite => Text(nameof(overwrite));
        internal static string title => Text(nameof(title));

        // Menu and toolbar images, read from Resources.resx: blank placeholders of menu-icon size.
        private static Bitmap Picture(string name) => (Bitmap)ExcludeProducer.GetObject(name);

        /// <summary>
        /// GetObject returns null for a missing key, and the cast lets that null through to the
        /// menu item.
        /// </summary>
        internal static Bitmap addDirsToolStripMenuItem_Image => Picture(nameof(addDirsToolStripMenuItem_Image));
        internal static Bitmap batchAutoMatchTagsToolStripButton_Image => Picture(nameof(batchAutoMatchTagsToolStripButton_Image));
        internal static Bitmap batchExtractCoverToolStripButton_Image => Picture(nameof(batchExtractCoverToolStripButton_Image));
        internal static Bitmap batchFilenameRelToolStripButton_Image => Picture(nameof(batchFilenameRelToolStripButton_Image));
        internal static Bitmap batchSaveAsLrcFileToolStripSplitButton_Image => Picture(nameof(batchSaveAsLrcFileToolStripSplitButton_Image));
        internal static Bitmap characterSetToolStripMenuItem_Image => Picture(nameof(characterSetToolStripMenuItem_Image));
        internal static Bitmap chgDirToolStripMenuItem_Image => Picture(nameof(chgDirToolStripMenuItem_Image));
        internal static Bitmap chschtToolStripMenuItem_Image => Picture(nameof(chschtToolStripMenuItem_Image));
        internal static Bitmap combTagsSrcToolStripMenuItem_Image => Picture(nameof(combTagsSrcToolStripMenuItem_Image));
        internal static Bitmap exitToolStripMenuItem_Image => Picture(nameof(exitToolStripMenuItem_Image));
        internal static Bitmap img_wait => Picture(nameof(img_wait));
        internal static Bitmap lyricSrcToolStripMenuItem_Image => Picture(nameof(lyricSrcToolStripMenuItem_Image));
        internal static Bitmap manageDirsToolStripMenuItem_Image => Picture(nameof(manageDirsToolStripMenuItem_Image));
        internal static Bitmap optionsToolStripMenuItem_Image => Picture(nameof(optionsToolStripMenuItem_Image));
        internal static Bitmap picSrcToolStripMenuItem_Image => Picture(nameof(picSrcToolStripMenuItem_Image));
        internal static Bitmap readTagsToolStripMenuItem_Image => Picture(nameof(readTagsToolStripMenuItem_Image));
        internal static Bitmap refreshToolStripMenuItem_Image => Picture(nameof(refreshToolStripMenuItem_Image));
        internal static Bitmap removeTagToolStripMenuItem_Image => Picture(nameof(removeTagToolStripMenuItem_Image));
        internal static Bitmap saveToolStripMenuItem_Image => Picture(nameof(saveToolStripMenuItem_Image));
        internal static Bitmap selallfilesToolStripMenuItem_Image => Picture(nameof(selallfilesToolStripMenuItem_Image));
        internal static Bitmap tagsHistoryToolStripMenuItem_Image => Picture(nameof(tagsHistoryToolStripMenuItem_Image));
        internal static Bitmap undoToolStripMenuItem_Image => Picture(nameof(undoToolStripMenuItem_Image));
        internal static Bitmap unselectAllToolStripMenuItem_Image => Picture(nameof(unselectAllToolStripMenuItem_Image));

        /// <summary>
        /// The form and tray icon: a blank placeholder.
        /// </summary>
        internal static Icon LoginProducer() => Icon.FromHandle(new Bitmap(32, 32).GetHicon());

        /// <summary>
        /// Traditional to simplified table (FilterMapperStructBuilder.PreparePredicate).
        /// </summary>
        internal static byte[] VisitPredicate() => Table("ChtToChs.txt");

        /// <summary>
        /// Simplified to traditional table (FilterMapperStructBuilder.SearchPredicate).
        /// </summary>
        internal static byte[] UpdatePredicate() => Table("ChsToCht.txt");

        /// <summary>
        /// Builds a table as the converter reads it, a serialized MappingChars, from the embedded
        /// "key\tvalue" lines made from OpenCC's data (make-cc-tables.py): a single character from
        /// '一' to '龥' with a single-character value goes into the character map (one char per
        /// code point, unmapped ones to themselves), every other line becomes a "key=value" phrase.
        /// </summary>
        private static byte[] Table(string name)
        {
            // One slot per code point from '一' to '龥' inclusive: 0x9FA5 - 0x4E00 + 1 = 20902
            // chars. The converter finds a character's slot by subtracting '一'.
            char[] chars = new char['龥' - '一' + 1];
            for (int i = 0; i < chars.Length; i++)
            {
                // Each slot starts as its own character, so a character with no line in the table
                // converts to itself.
                chars[i] = (char)('一' + i);
            }
            // Lines that don't fit the character map are kept in file order.
            List<string> lexemics = new List<string>();
            // The resource name is the namespace plus the file name, e.g.
            // "MusicTagWinApp.Properties.ChtToChs.txt". If that resource is missing, the stream is
            // null and the StreamReader constructor throws.
            using (StreamReader reader = new StreamReader(typeof(Resources).Assembly.GetManifestResourceStream("MusicTagWinApp.Properties." + name)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Every line must hold a tab. A line without one, a blank line included, has
                    // no kv[1] and throws. Text after a second tab is dropped.
                    string[] kv = line.Split('\t');
                    // The length checks come first, so kv[0][0] and kv[1][0] are only read from
                    // non-empty strings. A one-character key outside the range, or a longer value,
                    // goes to the phrase list instead.
                    if (kv[0].Length == 1 && kv[1].Length == 1 && kv[0][0] >= '一' && kv[0][0] <= '龥')
                    {
                        // When a character appears on two lines, the later line wins.
                        chars[kv[0][0] - '一'] = kv[1][0];
                    }
                    else
                    {
                        // Phrases are not de-duplicated; two lines with the same key both go in.
                        lexemics.Add(kv[0] + "=" + kv[1]);
                    }
                }
            }
            // The table is built and serialized again on each call, so callers should keep the
            // bytes they get.
            using (MemoryStream stream = new MemoryStream())
            {
                // The serialized shape must be the MappingChars type the converter deserializes:
                // the map as one string plus the phrase array.
                new BinaryFormatter().Serialize(stream, new MappingChars { chars = new string(chars), lexemics = lexemics.ToArray() });
                return stream.ToArray();
            }
        }
    }
}
