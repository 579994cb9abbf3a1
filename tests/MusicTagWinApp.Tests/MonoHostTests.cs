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
        /// <summary>The sort arrow of a column as the list's header gives it (HDF_SORTUP or HDF_SORTDOWN), read as CalcInterceptor reads it.</summary>
        private static int Arrow(ListView list, int column)
        {
            IntPtr header = InstanceSystemContainer.WriteListener(list.Handle, 0x1000 + 31, IntPtr.Zero, IntPtr.Zero);
            var item = new InstanceSystemContainer.DescriptorContainer { _InterceptorContainer = 0x1 << 2 };
            InstanceSystemContainer.InitListener(header, 0x1200 + 11, (IntPtr)column, ref item);
            // Only the two arrow bits, 0x0400 and 0x0200, are kept, so 0 means no arrow.
            return item.containerContainer & 0x0600;
        }

        [Fact]
        public void ColumnClickSortsByTheColumnAndMovesTheSortArrowToIt()
        {
            UiThread.Use();
            // A clean start and end first, so the form opens as after a run that closed.
            MusicTagWinApp.Listeners.WrapperTagListener.StartSession();
            MusicTagWinApp.Listeners.WrapperTagListener.EndSession();
            using (var form = new StateFieldInstance())
            {
                form.Show();
                var list = (ListView)typeof(StateFieldInstance).GetField("_ConsumerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                foreach (string value in new[] { "2", "1", "3" })
                    list.Items.Add(new ListViewItem(Enumerable.Repeat(value, list.Columns.Count).ToArray()) { Tag = "sort " + value });
                MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // Only rows tagged by the test are compared, whatever else the list holds.
                Func<string[]> order = () => list.Items.Cast<ListViewItem>().Select(v => v.Tag as string).Where(v => v != null && v.StartsWith("sort ")).ToArray();
                click.Invoke(list, new object[] { new ColumnClickEventArgs(1) });
                click.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
                // The order follows the last clicked column, ascending on its first click.
                Assert.Equal(new[] { "sort 1", "sort 2", "sort 3" }, order());
                // The arrow is on column 2 only, 0x0400 with the ascending order; column 1 keeps
                // none.
                Assert.Equal((0x0400, 0), (Arrow(list, 2), Arrow(list, 1)));
                // A second click on the same column reverses the order and turns the arrow to
                // 0x0200.
                click.Invoke(list, new object[] { new ColumnClickEventArgs(2) });
                Assert.Equal(new[] { "sort 3", "sort 2", "sort 1" }, order());
                Assert.Equal(0x0200, Arrow(list, 2));
            }
        }

        [Fact]
        public void RightClickOnTheListHeaderOpensTheColumnsMenuForTheColumnUnderIt()
        {
            UiThread.Use();
            MusicTagWinApp.Listeners.WrapperTagListener.StartSession();
            MusicTagWinApp.Listeners.WrapperTagListener.EndSession();
            using (var form = new StateFieldInstance())
            {
                form.Show();
                var list = (ProccesorTokenExporter)typeof(StateFieldInstance).GetField("_ConsumerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                int column = -1;
                list.QueryToken += (sender, e) => column = e.Column;
                // Columns in the order shown, which can differ from their index order.
                var shown = list.Columns.Cast<ColumnHeader>().OrderBy(v => v.DisplayIndex).ToArray();
                // A right-button release inside the second column shown, as the message loop hands it on.
                IntPtr header = InstanceSystemContainer.WriteListener(list.Handle, 0x1000 + 31, IntPtr.Zero, IntPtr.Zero);
                // The point goes in lParam as y in the high word and x in the low, 4 pixels into
                // the second column shown; with a first width of 100, lParam is 4 << 16 | 104 =
                // 262248.
                var release = Message.Create(header, 0x0205, IntPtr.Zero, (IntPtr)(4 << 16 | shown[0].Width + 4));
                // FilterMessage runs the message filters as the loop does before dispatch.
                Application.FilterMessage(ref release);
                // The event gives the column's own Index, not its display position.
                Assert.Equal(shown[1].Index, column);
                Assert.True(((ContextMenuStrip)typeof(StateFieldInstance).GetField("issuerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Visible);
            }
        }

        [Fact]
        public void ShellItemGivesBackTheFolderItWasMadeFrom()
        {
            // The space and the é check that such a path comes back unchanged.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mono host é " + Guid.NewGuid().ToString("N"))).FullName;
            var iid = typeof(ProxyRegistryBridge).GUID;
            Assert.Equal(0, InstanceSystemContainer.CalcListener(folder, IntPtr.Zero, ref iid, out ProxyRegistryBridge item));
            Assert.Equal(0u, item.AssetTest(SIGDN.SIGDN_FILESYSPATH, out IntPtr path));
            Assert.Equal(folder, Marshal.PtrToStringAuto(path));
            // The returned string belongs to the caller to free.
            Marshal.FreeCoTaskMem(path);
            // A path that does not exist gives this code and a null item.
            Assert.Equal(unchecked((int)0x80070002), InstanceSystemContainer.CalcListener(Path.Combine(folder, "missing"), IntPtr.Zero, ref iid, out item));
            Assert.Null(item);
        }

        [Fact]
        public void CopyDataFromASecondStartListsItsPaths()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "copydata " + Guid.NewGuid().ToString("N"))).FullName;
            // The same frame as Mp3 in DialogsTests: 417 bytes, 40 per file.
            var frame = new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]);
            string[] files = { Path.Combine(folder, "a b.mp3"), Path.Combine(folder, "c.mp3") };
            foreach (string file in files)
                File.WriteAllBytes(file, Enumerable.Repeat(frame, 40).SelectMany(v => v).ToArray());

            // Built as RequestCode.ComputeAttribute builds it for the running window.
            var builder = new StringBuilder();
            foreach (string file in files)
                builder.Append($"\"{file}\" ");
            string text = builder.ToString();
            // Each path is quoted and followed by a space; the count is the byte length of the
            // UTF-16 text plus one.
            var data = new InstanceSystemContainer.InfoContainer { m_ModelContainer = IntPtr.Zero, _RequestContainer = text, producerContainer = Encoding.Unicode.GetBytes(text).Length + 1 };
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            // StructureToPtr copies the string into unmanaged memory the block points to; false
            // because the block holds nothing to free yet.
            Marshal.StructureToPtr(data, lParam, false);
            UiThread.Use();
            // The run before this one ended cleanly.
            MusicTagWinApp.Listeners.WrapperTagListener.StartSession();
            MusicTagWinApp.Listeners.WrapperTagListener.EndSession();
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
                    // DestroyStructure frees that string copy and has to run before FreeHGlobal,
                    // while the block is still valid.
                    Marshal.DestroyStructure(lParam, typeof(InstanceSystemContainer.InfoContainer));
                    Marshal.FreeHGlobal(lParam);
                }
                var list = (ListView)typeof(StateFieldInstance).GetField("_ConsumerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // The files can appear later: up to 400 × 50 ms = 20 s, stopping once both are
                // listed.
                for (int i = 0; i < 400 && list.Items.Count < files.Length; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // Sorted, since the order the files are listed in is not fixed.
                Assert.Equal(files, list.Items.Cast<ListViewItem>().Select(v => (string)v.Tag).OrderBy(v => v));
            }
        }
    }
}
