using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using MusicTag.Bridges;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Exporters;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Win32.FileDialog;
using Xunit;

namespace MusicTagWinApp.Tests
{
    /// <summary>The Windows calls as the host stand-ins (stubs/native, mapped by the exe's config) answer them.</summary>
    public class MonoHostTests
    {
        /// <summary>The sort arrow of a column, read and written as CalcInterceptor does.</summary>
        private static int Arrow(IntPtr list, int column, int set = -1)
        {
            IntPtr header = InstanceSystemContainer.WriteListener(list, 0x1000 + 31, IntPtr.Zero, IntPtr.Zero);
            var item = new InstanceSystemContainer.DescriptorContainer { _InterceptorContainer = 0x1 << 2 };
            Assert.Equal((IntPtr)1, InstanceSystemContainer.InitListener(header, 0x1200 + 11, (IntPtr)column, ref item));
            if (set >= 0)
            {
                item.containerContainer = item.containerContainer & ~0x0600 | set;
                InstanceSystemContainer.InitListener(header, 0x1200 + 12, (IntPtr)column, ref item);
            }
            return item.containerContainer & 0x0600;
        }

        [Fact]
        public void HeaderKeepsTheSortArrowOfEachColumnOfEachList()
        {
            IntPtr list = (IntPtr)0x51, other = (IntPtr)0x52;
            Assert.Equal(0, Arrow(list, 3));
            Arrow(list, 3, 0x0400);
            Arrow(other, 3, 0x0200);
            Assert.Equal(0x0400, Arrow(list, 3));
            Assert.Equal(0x0200, Arrow(other, 3));
            Assert.Equal(0, Arrow(list, 1));
            // The edit box of the rename is another control than the header, and the header
            // messages sent to it or to the list itself are not answered.
            IntPtr edit = InstanceSystemContainer.WriteListener(list, 0x1018, IntPtr.Zero, IntPtr.Zero);
            var item = new InstanceSystemContainer.DescriptorContainer { _InterceptorContainer = 0x1 << 2 };
            Assert.NotEqual(IntPtr.Zero, edit);
            Assert.Equal(IntPtr.Zero, InstanceSystemContainer.InitListener(edit, 0x1200 + 11, IntPtr.Zero, ref item));
            Assert.Equal(IntPtr.Zero, InstanceSystemContainer.InitListener(list, 0x1200 + 11, IntPtr.Zero, ref item));
        }

        [Fact]
        public void RightClickOnTheListHeaderOpensTheColumnsMenuForTheColumnUnderIt()
        {
            UiThread.Use();
            MusicTagWinApp.Listeners.WrapperTagListener.FindTag();
            MusicTagWinApp.Listeners.WrapperTagListener.OrderTag();
            using (var form = new StateFieldInstance())
            {
                form.Show();
                var list = (ProccesorTokenExporter)typeof(StateFieldInstance).GetField("_ConsumerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                int column = -1;
                list.QueryToken += (sender, e) => column = e.Column;
                var shown = list.Columns.Cast<ColumnHeader>().OrderBy(v => v.DisplayIndex).ToArray();
                // A right-button release inside the second column shown, as the message loop hands it on.
                IntPtr header = InstanceSystemContainer.WriteListener(list.Handle, 0x1000 + 31, IntPtr.Zero, IntPtr.Zero);
                var release = Message.Create(header, 0x0205, IntPtr.Zero, (IntPtr)(4 << 16 | shown[0].Width + 4));
                Application.FilterMessage(ref release);
                Assert.Equal(shown[1].Index, column);
                Assert.True(((ContextMenuStrip)typeof(StateFieldInstance).GetField("issuerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Visible);
            }
        }

        [Fact]
        public void ShellItemGivesBackTheFolderItWasMadeFrom()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mono host é " + Guid.NewGuid().ToString("N"))).FullName;
            var iid = typeof(ProxyRegistryBridge).GUID;
            Assert.Equal(0, InstanceSystemContainer.CalcListener(folder, IntPtr.Zero, ref iid, out ProxyRegistryBridge item));
            Assert.Equal(0u, item.AssetTest(SIGDN.SIGDN_FILESYSPATH, out IntPtr path));
            Assert.Equal(folder, Marshal.PtrToStringAuto(path));
            Marshal.FreeCoTaskMem(path);
            Assert.Equal(unchecked((int)0x80070002), InstanceSystemContainer.CalcListener(Path.Combine(folder, "missing"), IntPtr.Zero, ref iid, out item));
            Assert.Null(item);
        }

        [Fact]
        public void CopyDataFromASecondStartListsItsPaths()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "copydata " + Guid.NewGuid().ToString("N"))).FullName;
            var frame = new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]);
            string[] files = { Path.Combine(folder, "a b.mp3"), Path.Combine(folder, "c.mp3") };
            foreach (string file in files)
                File.WriteAllBytes(file, Enumerable.Repeat(frame, 40).SelectMany(v => v).ToArray());

            // Built as RequestCode.ComputeAttribute builds it for the running window.
            var builder = new StringBuilder();
            foreach (string file in files)
                builder.Append($"\"{file}\" ");
            string text = builder.ToString();
            var data = new InstanceSystemContainer.InfoContainer { m_ModelContainer = IntPtr.Zero, _RequestContainer = text, producerContainer = Encoding.Unicode.GetBytes(text).Length + 1 };
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            Marshal.StructureToPtr(data, lParam, false);
            UiThread.Use();
            // The run before this one ended cleanly.
            MusicTagWinApp.Listeners.WrapperTagListener.FindTag();
            MusicTagWinApp.Listeners.WrapperTagListener.OrderTag();
            using (var form = new StateFieldInstance())
            {
                try
                {
                    form.Show();
                    var message = Message.Create(form.Handle, 0x004A, IntPtr.Zero, lParam);
                    typeof(StateFieldInstance).GetMethod("DefWndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { message });
                }
                finally
                {
                    Marshal.DestroyStructure(lParam, typeof(InstanceSystemContainer.InfoContainer));
                    Marshal.FreeHGlobal(lParam);
                }
                var list = (ListView)typeof(StateFieldInstance).GetField("_ConsumerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                for (int i = 0; i < 400 && list.Items.Count < files.Length; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal(files, list.Items.Cast<ListViewItem>().Select(v => (string)v.Tag).OrderBy(v => v));
            }
        }
    }
}
