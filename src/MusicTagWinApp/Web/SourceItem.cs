using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace MusicTagWinApp.Web
{
    /// <summary>
    /// One source of a source list: its place in the search order and whether "Default" searches
    /// use it. The lists are stored as JSON in the *_SourceItemList settings.
    /// </summary>
    public class SourceItem
    {
        public SOURCE Src { get; set; }
        public int Order { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// A source of the "other" kind (Last.fm, VGMdb, MusicBrainz): searched only after the
        /// others found nothing. Fixed by the code, so it is not stored.
        /// </summary>
        [JsonIgnore]
        public bool IsOther { get; set; }

        public SourceItem(SOURCE src, int order, bool enabled = false, bool isOther = false)
        {
            Src = src;
            Order = order;
            Enabled = enabled;
            IsOther = isOther;
        }

        /// <summary>
        /// How many results one search may take from this source.
        /// </summary>
        public int GetWebSearchItemsLimit()
        {
            switch (Src)
            {
                case SOURCE.Music163:
                case SOURCE.QQ:
                    return 15;
                case SOURCE.Xiami:
                    return 8;
                default:
                    return 5;
            }
        }

        /// <summary>
        /// The list in search order; items of equal order keep their list order.
        /// </summary>
        public static List<SourceItem> GetSortedSourceItemList(List<SourceItem> list)
        {
            return list.OrderBy(s => s.Order).ToList();
        }

        /// <summary>
        /// Lays the saved order and enabled flags over the items of target. Sources the JSON does
        /// not name keep their defaults; a blank or broken JSON changes nothing.
        /// </summary>
        public static void JsonToSourceItemList(string json, List<SourceItem> target)
        {
            if (string.IsNullOrWhiteSpace(json))
                return;
            List<SourceItem> saved;
            try
            {
                saved = JsonConvert.DeserializeObject<List<SourceItem>>(json);
            }
            catch (JsonException)
            {
                return;
            }
            foreach (SourceItem item in saved ?? new List<SourceItem>())
            {
                SourceItem own = target.Find(s => s.Src == item.Src);
                if (own == null)
                    continue;
                own.Order = item.Order;
                own.Enabled = item.Enabled;
            }
        }
    }
}
