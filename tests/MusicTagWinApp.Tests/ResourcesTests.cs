using System.ComponentModel;
using System.Globalization;
using System.Threading;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Structs;
using Xunit;

namespace MusicTagWinApp.Tests
{
    /// <summary>
    /// Shares the "Settings" collection, so xunit never runs these tests at the same time as others
    /// that change the shared settings or the thread's culture.
    /// </summary>
    [Collection("Settings")]
    public class ResourcesTests
    {
        [Fact]
        public void ConvertsBetweenTraditionalAndSimplifiedByCharacterAndPhrase()
        {
            Assert.Equal("头发后来干净了", FilterMapperStructBuilder.PreparePredicate().DisablePredicate("頭髮後來乾淨了"));
            // 发 and 后 have more than one traditional form: the phrase decides, "皇后" keeps 后.
            Assert.Equal("頭髮後來乾淨了，皇后", FilterMapperStructBuilder.SearchPredicate().DisablePredicate("头发后来干净了，皇后"));
            // A space that is all that stands between two phrases stays.
            Assert.Equal("頭髮 皇后", FilterMapperStructBuilder.SearchPredicate().DisablePredicate("头发 皇后"));
        }

        [Theory]
        [InlineData("zh-CHS", "文件(&F)", "标题")]
        [InlineData("en", "&File", "Title")]
        public void LanguageSwitchPicksTheMenuAndFieldTexts(string language, string file, string title)
        {
            // The UI culture belongs to the thread, and xunit reuses threads. Restoring it in
            // finally keeps a failed assert from leaving later tests in the other language.
            CultureInfo old = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(language);
                Assert.Equal(file, new ComponentResourceManager(typeof(StateFieldInstance)).GetString("menuStrip1.File"));
                Assert.Equal(title, Resources.ExcludeProducer.GetString("title"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = old;
            }
        }
    }
}
