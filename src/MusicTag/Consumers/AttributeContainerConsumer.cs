/*
 * Holds two descriptor strings and a list of per-track key/value dictionaries, exposed through
 * tracks.
 */
using MusicTag.Serialization;
using System.Collections.Generic;

namespace MusicTag.Consumers{
	class AttributeContainerConsumer{
		public string merchantDescriptor;
		public string _InstanceDescriptor;
		/// <summary>
		/// Returns the live list, so callers add tracks through it.
		/// </summary>
		public List<Dictionary<string, string>> tracks{
			get{
				return testsDescriptor;
			}
		}
		readonly List<Dictionary<string, string>> testsDescriptor = new List<Dictionary<string, string>>();

		internal static bool RevertStatus(){
			return true && true;
		}

		internal static bool PrepareServer(){
			return false;
		}
	}
}
