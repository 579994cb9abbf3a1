using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MusicTagWinApp.Instances;
using MusicTagWinApp.Listeners;
using Xunit;

namespace MusicTagWinApp.Tests
{
    [Collection("Settings")]
    public class StartTests
    {
        [Fact]
        public void FormStartedWithAFileListsItAndShowsItsTags()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start " + Guid.NewGuid().ToString("N"))).FullName;
            string file = Path.Combine(folder, "one.mp3");
            var frame = new byte[] { 0xFF, 0xFB, 0x90, 0x64 }.Concat(new byte[413]);
            File.WriteAllBytes(file, Enumerable.Repeat(frame, 40).SelectMany(v => v).ToArray());
            using (var tag = TagLib.File.Create(file))
            {
                tag.Tag.Title = "Started";
                tag.Save();
            }
            // As under Application.Run, the form's awaits come back to the UI thread.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The run before this one ended cleanly.
            WrapperTagListener.FindTag();
            WrapperTagListener.OrderTag();
            using (var form = new StateFieldInstance(file))
            {
                form.Show();
                var list = (ListView)typeof(StateFieldInstance).GetField("_ConsumerSystem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                for (int i = 0; i < 100 && !list.Items.Cast<ListViewItem>().Any(v => file.Equals(v.Tag)); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal("Music Tag", form.Text.Substring(0, 9));
                var item = Assert.Single(list.Items.Cast<ListViewItem>(), v => file.Equals(v.Tag));
                Assert.Contains("Started", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(v => v.Text));
                form.Close();
            }
        }
    }
}
