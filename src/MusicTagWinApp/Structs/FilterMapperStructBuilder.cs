/*
 * Converts text with one of two tables, each built once in the static constructor and exposed by
 * PreparePredicate or SearchPredicate. A table pairs a per-character map for '一'..'龥' with a
 * phrase trie loaded from "key=value" lines. DisablePredicate finds phrase matches with a
 * CallbackTagListener and writes each match's first replacement. It converts the text between
 * matches character by character. CheckPredicate uses only the per-character map, and the Val
 * helpers wrap single calls behind object-typed parameters.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using MusicTagWinApp.ChineseUtils;
using MusicTag.Candidates;
using MusicTagWinApp.Listeners;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Writers;

namespace MusicTagWinApp.Structs
{
	internal partial class FilterMapperStructBuilder
	{
		private static readonly FilterMapperStructBuilder stubStub;

		private static readonly FilterMapperStructBuilder _GlobalStub;

		private char[] rulesStub;

		private PrototypeStub registryStub;

		/// <summary>
		/// Length of the longest phrase key loaded so far.
		/// </summary>
		private int _ContainerStub;

		/// <summary>
		/// Reads a table (Resources.VisitPredicate / UpdatePredicate): a serialized MappingChars
		/// holding one char per code point from '一' to '龥' and the "key=value" phrase lines.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private FilterMapperStructBuilder(byte[] table)
		{
			using (MemoryStream stream = new MemoryStream(table))
			{
				// The resource must deserialize to MappingChars; any other type makes the cast
				// throw, which fails type initialization.
				MappingChars mapping = (MappingChars)new BinaryFormatter().Deserialize(stream);
				rulesStub = (char[])ConcatVal(mapping.chars);
				PostPredicate(mapping.lexemics);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]
		public static FilterMapperStructBuilder PreparePredicate()
		{
			return FilterMapperStructBuilder.stubStub;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][System.Runtime.CompilerServices.SpecialName]
		public static FilterMapperStructBuilder SearchPredicate()
		{
			return FilterMapperStructBuilder._GlobalStub;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PostPredicate(string[] def)
		{
			registryStub = new PrototypeStub();
			string[] array = def;
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				if (text.Length == 0 || text.StartsWith('#'.ToString()))
				{
					continue;
				}
				string[] array2 = text.Split(new char[] { '=' });
				if (array2.Length >= 2)
				{
					_ContainerStub = ((_ContainerStub >= array2[0].Length) ? _ContainerStub : array2[0].Length);
					VisitVal(registryStub, new ValContainerCandidate(array2[0], new string[1]
					{
						array2[1]
					}));
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public char PrintPredicate(char item)
		{
			// 19968 is the code of '一', so '一' reads index 0 and '龥' the last index; rulesStub
			// must cover that whole span.
			if (item >= '一' && item <= '龥')
			{
				return this.rulesStub[item - 19968];
			}
			return item;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void StopPredicate(string def, StringBuilder caller)
		{
			if (string.IsNullOrEmpty(def))
			{
				return;
			}
			// Converts each character on its own through the table. Null or empty input
			// appends nothing.
			for (int j = 0; j < InitVal(def); j++)
			{
				char c = def[j];
				caller.Append(PrintPredicate(c));
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string DisablePredicate(string spec)
		{
			// Null, empty or whitespace-only input is returned unchanged.
			if (string.IsNullOrWhiteSpace(spec))
			{
				return spec;
			}
			CallbackTagListener tmpListener = registryStub.getWord(spec) as CallbackTagListener;
			StringBuilder caller = new StringBuilder(spec.Length);
			int step = 0;
			string text;
			// Example with the phrase "ab=Q": for "中ab中" the match at index 1 appends the
			// converted "中", then "Q", and sets step to 3. For "xaby" QueryPredicate drops the
			// match, so the tail step converts all four characters.
			while ((text = (string)MoveVal(tmpListener)) != null)
			{
				StopPredicate(spec.Substring(step, tmpListener.m_RepositoryStub - step), caller);
				// Only the first replacement is written; a null replacement appends nothing.
				caller.Append((string)GetVal(tmpListener, 0));
				step = tmpListener.m_RepositoryStub + text.Length;
			}
			if (step < spec.Length)
			{
				StopPredicate(spec.Substring(step), caller);
			}
			return caller.ToString();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string CheckPredicate(string task)
		{
			StringReader stringReader = new StringReader(task);
			StringWriter stringWriter = new StringWriter();
			try
			{
				int c;
				while ((c = stringReader.Read()) > 0)
				{
					stringWriter.Write(PrintPredicate((char)c));
				}
				return stringWriter.ToString();
			}
			catch (Exception ex)
			{
				RestartVal("convertnomatch error:" + ex.Message);
				return task;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static FilterMapperStructBuilder()
		{
			// Both tables load during type initialization, so a resource that cannot be read makes
			// the first use of the class fail.
			FilterMapperStructBuilder.stubStub = new FilterMapperStructBuilder(Resources.VisitPredicate());
			FilterMapperStructBuilder._GlobalStub = new FilterMapperStructBuilder((byte[])PrintVal());
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ConcatVal(object text)
		{
			return ((string)text).ToCharArray();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool CallVal()
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool ChangeVal()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void VisitVal(object registry, object candidate)
		{
			IssuerTagListener.GetPredicate((PrototypeStub)registry, (ValContainerCandidate)candidate);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int InitVal(object text)
		{
			return ((string)text).Length;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetVal(object listener, int index)
		{
			return ((CallbackTagListener)listener).PushPredicate(index);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object MoveVal(object listener)
		{
			// Returns the next accepted match, or null once the listener has reached the end of
			// its input.
			return ((BridgeStub<string[]>)listener).RatePredicate();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void RestartVal(object message)
		{
			Console.WriteLine((string)message);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object PrintVal()
		{
			return Resources.UpdatePredicate();
		}
	}
}
