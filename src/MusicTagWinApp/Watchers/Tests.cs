/*
 * A ListView that enables double buffering when constructed and raises CustomizeService with a
 * column index whenever a WM_NOTIFY message carries the NM_RCLICK code. WndProc gets the header
 * via LVM_GETHEADER, hit-tests the cursor point against it, raises the event, then lets default
 * handling run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static MusicTagWinApp.Common.AttrResolver;
using Point = System.Drawing.Point;

namespace MusicTagWinApp.Watchers;

internal class Tests : ListView
{
    private const int WM_NOTIFY = 0x4E;
    private const int LVM_GETHEADER = 0x101F;
    private const int HDM_HITTEST = 0x1206;
    private const int NM_RCLICK = -5;

    [Category("Action")]
    public event ColumnClickEventHandler? CustomizeService;
    public Tests()
    {
        ChangeService(true);
    }
    public void ChangeService(bool iskey)
    {
        SetDoubleBuffered(this, iskey);
    }

    protected virtual void ValidateExporter(ColumnClickEventArgs v)
    {
        // Copying to a local means a handler removed after the null check cannot cause a null
        // call.
        var evt = CustomizeService;
        if (evt == null) return;
        InvokeColumnClick(evt, this, v);
    }


    protected override void WndProc(ref Message reference)
    {
        if (reference.Msg == WM_NOTIFY)
        {
            var notify = (DefinitionResolverPage)reference.GetLParam(typeof(DefinitionResolverPage));
            if (notify.resolverAlgo == NM_RCLICK)
            {
                nint header = EnableSystem(Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                uint position = DisableSystem();
                // The low 16 bits, read as signed, give x and the high bits give y: 0x00140032
                // gives screen point (50, 20), which is then converted to client coordinates.
                Point point = PointToClient(new Point((short)position, (int)position >> 16));
                ParserServiceMock hitTest = new ParserServiceMock { parserAlgo = point };
                TestSystem(header, HDM_HITTEST, IntPtr.Zero, ref hitTest);
                ValidateExporter(new ColumnClickEventArgs(hitTest.m_MerchantAlgo));
            }
        }
        // Base handling runs even after the event fires, so default right-click behaviour still
        // applies.
        base.WndProc(ref reference);
    }

    internal static void SetDoubleBuffered(object a, bool b)
    {
      ((Tests) a).DoubleBuffered = b;
    }

    internal static void InvokeColumnClick(
        object a,
        object b,
        object c)
    {
      ((ColumnClickEventHandler) a).Invoke(b, (ColumnClickEventArgs) c);
    }
}
