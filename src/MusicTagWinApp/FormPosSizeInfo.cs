/*
 * Holds a form's position, size and maximized flag in a serializable object, where a null location
 * or size means that value was never assigned.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace MusicTagWinApp
{
	[Serializable]
	internal partial class FormPosSizeInfo
	{
		private Point? location;

		private Size? size;

		/// <summary>
		/// Defaults to false, so a new instance describes a window that is not maximized.
		/// </summary>
		private bool maximized;

		public Point? Location
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				location = value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return location;
			}
		}

		public bool Maximized
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				maximized = value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return maximized;
			}
		}

		public Size? Size
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				size = value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return size;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormPosSizeInfo()
		{
		}

		/// <summary>
		/// Returns true every time and reads no state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SetupAdvisor()
		{
			return true;
		}

		/// <summary>
		/// Returns false every time, unlike SetupAdvisor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool PostAdvisor()
		{
			return false;
		}
	}
}
