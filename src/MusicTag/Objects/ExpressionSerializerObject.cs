/*
 * A SplitContainer that turns on user painting, painting only in WM_PAINT, and optimized double
 * buffering for itself and for both of its panels. Control.SetStyle is protected, so the panels'
 * styles are set by calling it through reflection.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using MusicTag.Objects;
using MusicTagWinApp.Win32;
using MusicTagWinApp.Win32.FileDialog;
using System.Windows.Forms;

namespace MusicTag.Objects
{
	internal partial class ExpressionSerializerObject : SplitContainer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExpressionSerializerObject()
		{
			MapProducer(this);
			// Holds SetStyle's two arguments, the flags and then the value. The same array is
			// passed to both panel calls.
			object[] array = new object[]
			{
				ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
				true
			};
			base.SetStyle((ControlStyles)array[0], true);
			// Reflection is needed here because Panel1 and Panel2 are plain Control instances
			// whose SetStyle cannot be called from outside.
			MethodInfo method = typeof(Control).GetMethod("SetStyle", BindingFlags.Instance | BindingFlags.NonPublic);
			method.Invoke(StopProducer(this), array);
			CalcProducer(method, Panel2, array);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object StopProducer(object a)
		{
			return ((SplitContainer)a).Panel1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalcProducer(object a, object b, object c)
		{
			return ((MethodBase)a).Invoke(b, (object[])c);
		}
	}
}
