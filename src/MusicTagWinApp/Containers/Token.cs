/*
 * Collects text lines into a buffer and keeps at most 20 of them. Once that limit is reached,
 * later input is dropped and a single "..." marker is appended; ToString returns the buffer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Data.SQLite;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;
using MusicTagWinApp;
using MusicTagWinApp.Containers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MusicTagWinApp.Containers {
	internal class Token {
		
		/// <summary>
		/// Number of lines appended so far; it stops growing at 20.
		/// </summary>
		private int watcher = 0;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int FillReponse() {
			return watcher;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExcludeReponse(int previous_info) {
			watcher = previous_info;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResolveReponse(string ident) {
			if (FillReponse() < 20) {
				m_Invocation.Append(ident + "\n");
				int val = FillReponse() + 1;
				ExcludeReponse(val);
			} else {
				// The EndsWith check keeps the marker from being appended again on each call past
				// the limit.
				if (!m_Invocation.ToString().EndsWith("...")) {
					m_Invocation.Append("...");
				}
			}
		}
		
		private StringBuilder m_Invocation = new StringBuilder();
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString() {
			return m_Invocation.ToString();
		}
	}
}
