/*
 * A split container that turns on user painting, painting only in WM_PAINT and optimized double
 * buffering for itself and, through reflection on the protected SetStyle, for both panels.
 */
using System.Reflection;
using System.Windows.Forms;

namespace MusicTag.Producers
{
  internal class MethodConfiguration : SplitContainer
  {
    public MethodConfiguration()
    {
      object[] args = new object[2]{ (object) (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer), (object) true };
      this.SetStyle((ControlStyles) args[0], true);
      MethodInfo setStyle = typeof (Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
      setStyle.Invoke((object) this.Panel1, args);
      setStyle.Invoke((object) this.Panel2, args);
    }
  }
}
