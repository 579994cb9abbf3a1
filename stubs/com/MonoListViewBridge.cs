// Stand-in for the header and label-edit controls of a Windows list view (comctl32), which Mono's
// ListView draws itself as managed controls. Registered with libwinhost (stubs/native) at load, it
// answers the messages the program sends to them: LVM_GETHEADER and LVM_GETEDITCONTROL give Mono's
// own header and edit box, HDM_HITTEST the column under a header point, HDM_SETITEM/HDM_GETITEM
// keep each column's format, EM_SETSEL selects in the edit box, GetMessagePos the point of the
// click; and a right-button release on a list header reaches the list as the header's WM_NOTIFY
// NM_RCLICK, as on Windows. Mono's header draws no sort arrow: the formats' arrow bits are drawn over it here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MusicTagWinApp.Containers;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace MusicTagWinApp.Win32
{
    internal class MonoListViewBridge : IMessageFilter
    {
        private delegate IntPtr SendHandler(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        private delegate uint PositionHandler();

        private const BindingFlags Inner = BindingFlags.Instance | BindingFlags.NonPublic;
        private static readonly FieldInfo header = typeof(ListView).GetField("header_control", Inner), items = typeof(ListView).GetField("item_control", Inner), scroll = typeof(ListView).GetField("h_marker", Inner);
        private static readonly FieldInfo editBox = items.FieldType.GetField("edit_text_box", Inner);
        private static readonly MethodInfo columnAtX = header.FieldType.GetMethod("ColumnAtX", Inner), wndProc = typeof(Control).GetMethod("WndProc", Inner);
        private static readonly SendHandler send = Send;
        private static readonly PositionHandler messagePosition = () => (uint)(position.X & 0xFFFF | position.Y << 16);
        private static Point position;
        private static readonly PropertyInfo columnRect = typeof(ColumnHeader).GetProperty("Rect", Inner);
        private static readonly Dictionary<Control, Dictionary<int, int>> formats = new Dictionary<Control, Dictionary<int, int>>();

        [DllImport("user32.dll", EntryPoint = "WinHostBridge")]
        private static extern void Register(SendHandler send, PositionHandler position);

        [ModuleInitializer]
        internal static void Start()
        {
            Register(send, messagePosition);
            Application.AddMessageFilter(new MonoListViewBridge());
        }

        /// <summary>The list whose header <paramref name="control"/> is, or null.</summary>
        private static ListView Owner(Control control) => control?.Parent is ListView list && header.GetValue(list) == control ? list : null;

        private static IntPtr Send(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control control = Control.FromHandle(hwnd);
            switch (msg)
            {
                case 0x101F when control is ListView list: // LVM_GETHEADER
                    return ((Control)header.GetValue(list)).Handle;
                case 0x1018 when control is ListView list: // LVM_GETEDITCONTROL, while an edit is open
                    return editBox.GetValue(items.GetValue(list)) is Control { Visible: true } edit ? edit.Handle : IntPtr.Zero;
                case 0x1206 when Owner(control) is ListView list: // HDM_HITTEST: HHT_ONHEADER or HHT_NOWHERE
                    var info = Marshal.PtrToStructure<InstanceSystemContainer.ImporterInterceptorReader>(lParam);
                    var column = (ColumnHeader)columnAtX.Invoke(control, new object[] { info.m_MethodRegistry.X + (int)scroll.GetValue(list) });
                    info._QueueContainer = column?.Index ?? -1;
                    info.m_ProcRegistry = column == null ? 1u : 2u;
                    Marshal.StructureToPtr(info, lParam, false);
                    return (IntPtr)info._QueueContainer;
                case 0x120B when Owner(control) != null: // HDM_GETITEMW: the HDI_FORMAT given last, else none
                    var kept = Marshal.PtrToStructure<InstanceSystemContainer.DescriptorContainer>(lParam);
                    if ((kept._InterceptorContainer & 0x4) != 0)
                    {
                        kept.containerContainer = formats.TryGetValue(control, out var given) && given.TryGetValue((int)wParam, out int format) ? format : 0;
                        Marshal.StructureToPtr(kept, lParam, false);
                    }
                    return (IntPtr)1;
                case 0x120C when Owner(control) is ListView list: // HDM_SETITEMW: HDI_FORMAT, whose arrow bits are drawn
                    var item = Marshal.PtrToStructure<InstanceSystemContainer.DescriptorContainer>(lParam);
                    if ((item._InterceptorContainer & 0x4) != 0)
                    {
                        if (!formats.TryGetValue(control, out var columns))
                        {
                            formats[control] = columns = new Dictionary<int, int>();
                            control.Paint += (sender, e) => DrawArrows(list, control, columns, e.Graphics);
                        }
                        columns[(int)wParam] = item.containerContainer;
                        control.Invalidate();
                    }
                    return (IntPtr)1;
                case 0x00B1 when control is TextBoxBase box: // EM_SETSEL
                    box.Select(Math.Min((int)wParam, (int)lParam), Math.Abs((int)lParam - (int)wParam));
                    return IntPtr.Zero;
            }
            return IntPtr.Zero;
        }

        /// <summary>After Mono has drawn the header: an arrow at the right of each column sorted up (HDF_SORTUP) or down.</summary>
        private static void DrawArrows(ListView list, Control header, Dictionary<int, int> columns, Graphics graphics)
        {
            foreach (var column in columns)
            {
                if ((column.Value & 0x0600) == 0 || column.Key >= list.Columns.Count)
                    continue;
                var rect = (Rectangle)columnRect.GetValue(list.Columns[column.Key]);
                int x = rect.Right - (int)scroll.GetValue(list) - 10, y = header.Height / 2, tip = (column.Value & 0x0400) != 0 ? -3 : 3;
                graphics.FillPolygon(SystemBrushes.ControlDarkDark, new[] { new Point(x - 4, y - tip), new Point(x + 4, y - tip), new Point(x, y + tip) });
            }
        }

        /// <summary>A right-button release on a list header: the header tells its list (WM_NOTIFY, NM_RCLICK). As on
        /// Windows, the right button clicks no column (Mono's header would take its press for one).</summary>
        public bool PreFilterMessage(ref Message m)
        {
            Control control;
            if (m.Msg == 0x0204)
                return Owner(Control.FromHandle(m.HWnd)) != null;
            if (m.Msg == 0x0205 && Owner(control = Control.FromHandle(m.HWnd)) is ListView list)
            {
                position = control.PointToScreen(new Point((short)(long)m.LParam, (short)((long)m.LParam >> 16)));
                var notify = new InstanceSystemContainer.RuleSystemContainer { m_ExporterRegistry = m.HWnd, expressionRegistry = -5 };
                IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(notify));
                try
                {
                    Marshal.StructureToPtr(notify, data, false);
                    wndProc.Invoke(list, new object[] { Message.Create(list.Handle, 0x004E, m.HWnd, data) });
                }
                finally
                {
                    Marshal.FreeHGlobal(data);
                }
            }
            return false;
        }
    }
}
