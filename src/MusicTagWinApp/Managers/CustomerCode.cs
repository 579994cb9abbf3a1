/*
 * Converts strings to and from entity-escaped form: PopAttribute escapes XML special characters
 * and PrintAttribute turns those five entities back into characters, while MoveAttribute and
 * MapAttribute do the same for HTML through HttpUtility. ResolveStruct and CountStruct are kept
 * out of inlining and return fixed values.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Web;

namespace MusicTagWinApp.Managers
{
    static class CustomerCode
    {
		[MethodImpl(MethodImplOptions.NoInlining)]

		internal static bool ResolveStruct() { return true; }
		[MethodImpl(MethodImplOptions.NoInlining)]

		internal static bool CountStruct() { return false; } 

		public static string PopAttribute(string first)
        {
             return SecurityElement.Escape(first);
        }
        public static string PrintAttribute(string info)
        {
            // The ampersand is replaced last so text such as "&amp;lt;" becomes "&lt;" rather than
            // "<".
            return info.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        public static string MoveAttribute(string text)
        {
            return HttpUtility.HtmlEncode(text);
         }


        public static string MapAttribute(string ident)
        {
            return HttpUtility.HtmlDecode(ident);
        }
 
    }
}
