using System.Windows.Forms;

namespace MusicTag.Filters
{
    internal partial class ContextIdentifierFilter : Form { }
}
