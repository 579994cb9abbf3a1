/*
 * Holds one track's tag values read from a SchemaPrinterConsumer, exposing them through properties
 * and getter methods. The single-argument constructor reads the title, artist, album and comment
 * values from the consumer and passes them with the consumer to a five-argument constructor. A set
 * of small static helpers wraps casts, setting reads and constant results.
 */
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MusicTagWinApp.Common
{
    partial class AttrItem
    {
		/// <summary>
		/// Binds to the native export "rc3" in MusicTag.dll, marshalling the string argument as
		/// UTF-16 and returning a raw pointer.
		/// </summary>
		[DllImport("MusicTag.dll", CharSet = CharSet.Unicode, EntryPoint = "rc3")]
		private static extern IntPtr ConnectOrder(string last);

		private readonly string _PublisherItem;
		private readonly string _CustomerItem;
		private readonly string resolverItem;
		private readonly string infoItem;
		private readonly string setterItem;
		private readonly bool _AdapterItem;
		private readonly SchemaPrinterConsumer m_RefItem;
		private readonly (long, string, string, string, string) clientItem;
		public string RunOrder()
		{
			return _PublisherItem;
		}
		public string Title => _CustomerItem;
		public string Artist => resolverItem;
		public string Album => infoItem;
		public string LogoutOrder()
		{
			return setterItem;
		}
		public bool ComputeOrder()
		{
			return _AdapterItem;
		}
		public SchemaPrinterConsumer StartOrder()
		{
			return m_RefItem;
		}
		public (long, string, string, string, string) RateOrder => clientItem;
		/// <summary>
		/// The artist value goes through InsertIndexer, which casts and makes the same PushAlgo
		/// call as the other three.
		/// </summary>
		public AttrItem(SchemaPrinterConsumer asset)
         :this(asset, asset.PushAlgo("title"), (string)InsertIndexer(asset, "artist"), asset.PushAlgo("album"), asset.PushAlgo("comment"))
		{ }
		/// <summary>
		/// Null, empty or whitespace-only titles all give false.
		/// </summary>
		public bool NewOrder()
		{
			return !string.IsNullOrWhiteSpace(Title);
		}
		/// <summary>
		/// A non-Exception argument throws InvalidCastException at the cast.
		/// </summary>
		internal static object SortIndexer(object a)
		{
		    return MusicTag.Composer.ValueItemComp.AssetAuthentication((Exception)a);
		}
		internal static bool CollectIndexer(object a)
		{
			return ((Settings)a).SearchCondition_UseAlbum;
		}
		internal static bool CloneIndexer(object a)
		{
			return string.IsNullOrWhiteSpace((string)a);
		}
		/// <summary>
		/// Returned as object, so it can be passed straight to CollectIndexer.
		/// </summary>
		internal static object StartIndexer()
		{
		    return Settings.Default;
		}
		internal static object ForgotIndexer(object a)
		{
			return ((SchemaPrinterConsumer)a).TestAlgo();
		}
		internal static bool CalcIndexer()
		{
			return true;
		}
		internal static bool UpdateIndexer()
		{
			return false;
		}
		internal static object InsertIndexer(object a, object b)
		{
			return ((SchemaPrinterConsumer)a).PushAlgo((string)b);
		}
    }
}
