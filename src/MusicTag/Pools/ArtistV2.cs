/*
 * Holds one artist's id, name, categories and roles as plain values.
 */
namespace MusicTag.Pools
{
    /// <summary>
    /// V2アーティスト情報格納
    /// </summary>
    class ArtistV2
    {
        public long id;
        public string name;
        public string categories;
        public string roles;
    }
}
