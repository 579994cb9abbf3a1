using System.Windows.Media;

/// <summary>
/// Event arguments carrying a cover image
/// </summary>
internal class CoverImageEventArgs : System.EventArgs
{
    /// <summary>
    /// Null when the default constructor is used, so handlers must allow for a missing image.
    /// </summary>
    private ImageSource coverImageField;
    /// <summary>
    /// The cover image to be displayed
    /// </summary>
    public ImageSource CoverImage
    {
        get { return coverImageField; }
        // Stores the reference as given.
        set { coverImageField = value; }
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    internal CoverImageEventArgs()
    { }

    /// <summary>
    /// Constructor with the cover image
    /// </summary>
    /// <param name="coverImage">The cover image</param>
    internal CoverImageEventArgs(ImageSource coverImage)
    { CoverImage = coverImage; }
}
