// Stand-in for the FontAwesome icon library (a WinForms helper that draws Font Awesome glyphs as
// images), which can't be had here. Only what StateFieldInstance calls: SetFontFileDirectory,
// DefaultProperties (Size, ShowBorder), the four Type values it uses and AsImage(Type). It draws
// the glyph from the Font Awesome 4.7 TTF that Debian's fonts-font-awesome installs; the build
// copies that file into the program's "font" folder.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;

public static class FontAwesome
{
    /// <summary>
    /// Glyphs by their code point in the font.
    /// </summary>
    public enum Type
    {
        PencilSquareO = 0xf044,
        Wrench = 0xf0ad,
        AngleLeft = 0xf104,
        AngleRight = 0xf105,
    }

    public class Properties
    {
        /// <summary>
        /// Width and height of the image in pixels.
        /// </summary>
        public int Size = 16;

        public bool ShowBorder = true;
    }

    public static Properties DefaultProperties { get; } = new Properties();

    private static readonly PrivateFontCollection fonts = new PrivateFontCollection();

    internal static FontFamily Family { get; private set; }

    /// <summary>
    /// Loads the TTF font found in the folder. libgdiplus draws only fonts that fontconfig
    /// knows, so where a font of the same family is installed, that one draws.
    /// </summary>
    public static void SetFontFileDirectory(string directory)
    {
        fonts.AddFontFile(Directory.GetFiles(directory, "*.ttf").First());
        string name = fonts.Families[0].Name;
        Family = new InstalledFontCollection().Families.FirstOrDefault(f => f.Name == name) ?? fonts.Families[0];
    }
}

public static class FontAwesomeExtensions
{
    /// <summary>
    /// Draws the glyph black on a transparent square of DefaultProperties.Size pixels, centred,
    /// with a one-pixel frame when ShowBorder is set.
    /// </summary>
    public static Image AsImage(this FontAwesome.Type type)
    {
        int size = FontAwesome.DefaultProperties.Size;
        Bitmap image = new Bitmap(size, size);
        using (Graphics g = Graphics.FromImage(image))
        using (GraphicsPath path = new GraphicsPath())
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            path.AddString(((char)type).ToString(), FontAwesome.Family, 0, size * 0.8f, Point.Empty, StringFormat.GenericTypographic);
            RectangleF bounds = path.GetBounds();
            g.TranslateTransform((size - bounds.Width) / 2 - bounds.X, (size - bounds.Height) / 2 - bounds.Y);
            g.FillPath(Brushes.Black, path);
            g.ResetTransform();
            if (FontAwesome.DefaultProperties.ShowBorder)
            {
                g.DrawRectangle(Pens.Black, 0, 0, size - 1, size - 1);
            }
        }
        return image;
    }
}
