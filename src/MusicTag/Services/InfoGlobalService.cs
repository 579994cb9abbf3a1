/*
 * Converts strings to and from escaped forms for XML, HTML and JavaScript string literals. Each
 * public method is a stateless wrapper around a framework encoder or decoder, except RateRegistry,
 * which undoes XML escaping with chained replacements. DefineRegistry pairs with RateRegistry, and
 * ResolveRegistry pairs with ValidateRegistry.
 */
namespace MusicTag.Services
{
    internal static class InfoGlobalService
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DefineRegistry(string value)
        {
            // SecurityElement.Escape writes the same five named entities that RateRegistry undoes,
            // so escaping "a<b" gives "a&lt;b" and RateRegistry turns that back into "a<b".
            return System.Security.SecurityElement.Escape(value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string RateRegistry(string asset)
        {
            // "&amp;" is replaced last, so "&amp;lt;" decodes once to "&lt;" rather than on to
            // "<". Only these five named entities are undone, numeric ones stay, and a null input
            // throws.
            return ((string)InterruptProxy(asset.Replace("&lt;", "<"), "&gt;", ">")).Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ResolveRegistry(string ident)
        {
            // ValidateRegistry reverses this encoding.
            return System.Web.HttpUtility.HtmlEncode(ident);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ValidateRegistry(string last)
        {
            // Unlike RateRegistry, HtmlDecode also decodes numeric entities such as "&#60;".
            return System.Web.HttpUtility.HtmlDecode(last);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string AssetRegistry(string value)
        {
            // The one-argument JavaScriptStringEncode escapes quotes, backslashes and control
            // characters but adds no surrounding quotes, so the caller must supply them.
            return (string)PatchProxy(value);
        }

        #region PRIVATE

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object InterruptProxy(object source, object oldValue, object newValue)
        {
            // Each argument is cast to string, so passing a non-string throws
            // InvalidCastException.
            return ((string)source).Replace((string)oldValue, (string)newValue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SortProxy() { return true; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool SearchProxy() { return false; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object PatchProxy(object value)
        {
            return System.Web.HttpUtility.JavaScriptStringEncode((string)value);
        }

        #endregion PRIVATE
    }
}
