/*
 * Column header that sets its caption, and optionally its width, at construction; the list manager
 * treats only columns of this type as editable on double-click.
 */
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using MusicTag.Polices;

namespace MusicTag.Filters
{
    internal class Mock : ColumnHeader
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mock()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mock(string i) { Text = i; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mock(string item, int endresult) { Text = item; Width = endresult; }
    }
}
