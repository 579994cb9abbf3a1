/*
 * Resolves localized text maps keyed by language code with a fallback order of requested key,
 * "en", "ja", "ja-latn". ReadInfo picks text from a list of such maps; UpdateInfo reads one map
 * and splits the chosen value at its last slash into a text part and an image part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using MusicTag.Serialization;
using MusicTag.Attributes;
using MusicTag.Consumers;
using Newtonsoft.Json;

namespace MusicTagWinApp.Instances
{
	class AdapterDescriptor
	{
		public string _CreatorDescriptor;
		public string consumerDescriptor;
		public string _ParameterDescriptor;
		public string m_PolicyDescriptor;
		public string _ParamDescriptor;
		public string _ProccesorDescriptor;
		public string dispatcherDescriptor;
		private readonly Dictionary<string, string> processDescriptor;
		private readonly List<Dictionary<string, string>> refDescriptor;
		private readonly List<Dictionary<string, string>> m_DatabaseDescriptor;
		private readonly List<AttributeContainerConsumer> factoryDescriptor;
        public Dictionary<string, string> RestartInfo() => processDescriptor;
        public List<Dictionary<string, string>> ManageInfo() => refDescriptor;
        public List<Dictionary<string, string>> MapInfo() => m_DatabaseDescriptor;
        public List<AttributeContainerConsumer> WriteInfo() => factoryDescriptor;
        public string ReadInfo(string task)
		{
			StringBuilder wrapper;

			wrapper = new StringBuilder();
			
			foreach (Dictionary<string, string> i in ManageInfo())
			{
				// Stops at the first map that yielded non-empty text; a map whose chosen value is
				// empty lets the next map be tried.
				if (wrapper.Length > 0) break;

				if (i.ContainsKey(task)) wrapper.Append(i[task]);
				else if (i.ContainsKey("en")) wrapper.Append(i["en"]);
				else if (i.ContainsKey("ja")) wrapper.Append(i["ja"]);
				else if (i.ContainsKey("ja-latn")) wrapper.Append(i["ja-latn"]);
			}

			return wrapper.ToString();
		}

		public string[] UpdateInfo(string first, bool iscol)
		{
			string header;
			string image;
			int pos;
			string origImg;

			header = "";
			image = "";
			if (RestartInfo().ContainsKey(first))
				header = RestartInfo()[first];

			// With iscol set, the value found for first is replaced by dispatcherDescriptor when
			// non-blank, else by the first of en, ja, ja-latn present; if none match, it stays.
			if (iscol)
			{
				if (!string.IsNullOrWhiteSpace(dispatcherDescriptor))
					header = dispatcherDescriptor;
				else if (RestartInfo().ContainsKey("en"))
					header = RestartInfo()["en"];
				else if (RestartInfo().ContainsKey("ja"))
					header = RestartInfo()["ja"];
				else if (RestartInfo().ContainsKey("ja-latn"))
					header = RestartInfo()["ja-latn"];
			}

			// Example: "Title / cover.jpg" gives ["Title", "cover.jpg"]; with no slash the header
			// is returned whole and the image is empty.
			pos = header.LastIndexOf('/');
			if (pos >= 0)
			{
				origImg = header;
				header = header.Substring(0, pos).Trim();
				try
				{
					image = origImg.Substring(pos + 1).Trim();
				}
				catch (Exception ex)
				{
					Console.WriteLine("substring error:"+ex.Message);
				}
			}
			return new string[] { header, image };
		}

		internal static bool CountStatus()
		{
			return true && true;
		}

		internal static bool EnableStatus()
		{
			return false || false;
		}
	}
}
