/*
 * Two pairs of string escaping helpers. ReadIdentifier escapes text with SecurityElement.Escape,
 * and PrepareIdentifier reverses the five XML entities by hand. QueryIdentifier and SetIdentifier
 * pass text to HttpUtility HtmlEncode and HtmlDecode.
 */
using MusicTagWinApp.Controls;
using System;
using System.Security;
using System.Web;

namespace MusicTagWinApp.Shared
{
    static class ConfigurationService
    {
        public static string ReadIdentifier(string first) { return SecurityElement.Escape(first); }

        public static string PrepareIdentifier(string item)
        {
            // &amp; is replaced last, so "&amp;lt;" becomes "&lt;" and not "<".
            return item.Replace("&lt;", "<").
                Replace("&gt;", ">").
                Replace("&quot;", "\"").
                Replace("&apos;", "'").
                Replace("&amp;", "&");
        }

        public static string QueryIdentifier(string def) { return HttpUtility.HtmlEncode(def); }

        public static string SetIdentifier(string key) { return HttpUtility.HtmlDecode(key); }
    }
}
