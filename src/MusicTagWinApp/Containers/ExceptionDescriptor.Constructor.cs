using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using MusicTag.States;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Containers
{
    partial class ExceptionDescriptor
    {
        /// <summary>
        /// The query of one song. A blank title falls back to the file name. A comment holding
        /// the "163 key" that 163 Music writes into its downloads (base64 of AES-128-ECB over
        /// "music:" and JSON) gives the song's 163 id, name, artists, album and album picture in
        /// CancelAccount, so the song can be looked up directly.
        /// </summary>
        public ExceptionDescriptor(ConfigDescriptorState ident, string title, string artist, string album, string comment)
        {
            state = ident;
            this.title = IsBlank(title) ? "" : (string)TrimText(title);
            this.artist = IsBlank(artist) ? "" : (string)TrimText(artist);
            this.album = IsBlank(album) ? "" : (string)TrimText(album);
            info = comment;
            if (IsBlank(this.title) && ident != null && FileExists(new FileInfo(ident.GetPath())))
                this.title = Path.GetFileNameWithoutExtension(ident.GetPath());
            Match key = Regex.Match(comment ?? "", @"163 key\(Don't modify\):(\S+)");
            if (!key.Success)
                return;
            sourceKey = (string)GetCaptureValue(key.Groups[1]);
            try
            {
                byte[] data = Convert.FromBase64String(sourceKey);
                string text;
                using (Aes aes = Aes.Create())
                {
                    aes.Mode = CipherMode.ECB;
                    aes.Key = Encoding.ASCII.GetBytes("#14ljk_!\\]&0U<'(");
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                        text = Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
                JObject music = (JObject)ParseJson(text.Substring(text.IndexOf(':') + 1));
                Func<string, JToken> field = name => (JToken)GetToken(music, name);
                details = ((long?)field("musicId") ?? 0L, (string)field("musicName"),
                    string.Join("/", (field("artist") ?? new JArray()).Select(a => (string)a[0])),
                    (string)field("album"), (string)field("albumPic"));
                isAvailable = details.Item1 > 0;
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException || e is Newtonsoft.Json.JsonException || e is InvalidCastException)
            {
                Console.WriteLine("163 key error: " + e.Message);
            }
        }
    }
}
