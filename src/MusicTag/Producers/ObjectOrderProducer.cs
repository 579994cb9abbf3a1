/*
 * Converts strings to and from escaped text. StartParams and CalcParams handle the five XML
 * entities, and CheckParams and WriteParams use HttpUtility for HTML. The two Process methods
 * return fixed values, and no method keeps state.
 */
using System.Runtime.CompilerServices;
using System.Web;
using System.Security;
using Microsoft.VisualBasic;

namespace MusicTag.Producers
{
    internal static class ObjectOrderProducer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StartParams(string info)
        {
            // SecurityElement.Escape replaces the five XML special characters with entities, so
            // "a<b" becomes "a&lt;b".
            return SecurityElement.Escape(info);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CalcParams(string reference)
        {
            // &amp; is replaced last so an escaped entity only loses one level: "&amp;lt;" becomes
            // "&lt;", not "<". A null argument throws.
            return reference.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CheckParams(string instance)
        {
            return HttpUtility.HtmlEncode(instance);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string WriteParams(string i)
        {
            // HtmlDecode also resolves numeric entities, such as "&#65;" to "A", while CalcParams
            // handles only five named ones.
            return HttpUtility.HtmlDecode(i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ReflectProcess()
        {
            // The result is a constant, so callers branching on it always take the true path.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool PublishProcess()
        {
            return false;
        }
    }
}
