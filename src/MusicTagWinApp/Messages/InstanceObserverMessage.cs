/*
 * Pairs escape and unescape helpers. XML escaping uses SecurityElement.Escape, with a manual
 * reverse for its five named entities. HTML encoding and decoding use HttpUtility.
 */
using System;
using System.Security;
using System.Web;

namespace MusicTagWinApp.Messages
{
    static class InstanceObserverMessage
    {
        public static string DisableIdentifier(string ident)
        {
            return SecurityElement.Escape(ident);
        }

        /// <summary>
        /// Reverses only the five named entities; numeric character references stay unchanged.
        /// </summary>
        public static string CheckIdentifier(string task)
        {
            // "&amp;" is decoded last so "&amp;lt;" yields "&lt;", not "<".
            return task.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        public static string ForgotIdentifier(string config)
        {
            return HttpUtility.HtmlEncode(config);
        }

        public static string InsertIdentifier(string setup)
        {
            return HttpUtility.HtmlDecode(setup);
        }
    }
}
