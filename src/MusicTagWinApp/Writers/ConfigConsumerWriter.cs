/*
 * Joins two string lists into single strings: ResetInfo joins the list from DeleteInfo with a
 * separator from application settings, and LogoutInfo joins the list from InitInfo with newlines.
 * Each builds a StringBuilder and places the separator only between items.
 */
using MusicTag.Consumers;
using MusicTagWinApp.Properties;
using System.Collections.Generic;
using System.Text;

namespace MusicTagWinApp.Writers
{
	class ConfigConsumerWriter
	{
		public long _GetterStatus;
		public string m_RecordStatus;
		public string m_BaseStatus;
		public int? m_InterceptorStatus;
		public string clientStatus;

		private readonly InvocationStatus iteratorStatus;
		private readonly List<string> _StubStatus;
		private readonly List<string> m_RepositoryStatus;

		public InvocationStatus ViewInfo() => this.iteratorStatus;
		public List<string> DeleteInfo() => this._StubStatus;
		public List<string> InitInfo() => this.m_RepositoryStatus;

		public string ResetInfo()
		{
			StringBuilder result = null;
			if (IncludeUtils())
			{
				result = new StringBuilder();
			}

			foreach (string tmp in DeleteInfo())
			{
				if (IncludeUtils())
				{
					// The separator is added only once the builder holds text, so ["a","b"] gives
					// "a", separator, "b". An empty first item leaves the length at 0, so ["","b"]
					// gives just "b".
					if (result.Length > 0)
					{
						result.Append(Settings.Default.ConnectorsArtists);
					}
					result.Append(tmp);
				}
			}

			return result.ToString();
		}

		public string LogoutInfo()
		{
			StringBuilder result = null;
			if (IncludeUtils())
			{
				result = new StringBuilder();
			}

			foreach (string tmp in InitInfo())
			{
				if (IncludeUtils())
				{
					if (result.Length > 0)
					{
						result.Append("\n");
					}
					result.Append(tmp);
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Returns true, so both builders are always created and every item is appended.
		/// </summary>
		internal static bool IncludeUtils() => true;

		internal static bool CloneUtils() => false;

	}
}
