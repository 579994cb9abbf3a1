using MusicTag.States;
using MusicTagWinApp.Containers;
using MusicTagWinApp.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace MusicTagWinApp.Instances
{
	/// <summary>
	/// Helpers of the tag editor: message boxes, the log, display scaling, images, and the paths of
	/// the cover and lyric files that belong to an audio file.
	/// </summary>
	internal static class DatabaseMapper
	{
		/// <summary>
		/// How many web search results one search lists in all; each source also has its own limit.
		/// </summary>
		private const int WebSearchItemsLimit = 20;

		private static readonly object logLock = new object();

		private static readonly float dpiX;

		private static readonly float dpiY;

		/// <summary>
		/// The picture file extension of each MIME type, in the order cover files are looked for.
		/// </summary>
		private static readonly Dictionary<string, string> pictureExtensions = new Dictionary<string, string>
		{
			["image/jpeg"] = ".jpg",
			["image/jpg"] = ".jpg",
			["image/png"] = ".png",
			["image/bmp"] = ".bmp",
			["image/gif"] = ".gif",
		};

		static DatabaseMapper()
		{
			using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
			{
				dpiX = graphics.DpiX;
				dpiY = graphics.DpiY;
			}
		}

		#region Message boxes

		public static void ReflectContainer(string text) => MessageBox.Show(text, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);

		public static void RestartContainer(string text) => MessageBox.Show(text, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);

		public static bool VisitContainer(string text) => MessageBox.Show(text, Resources.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

		public static DialogResult MapContainer(string text) => MessageBox.Show(text, Resources.Confirm, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

		#endregion

		#region Log

		private static string LogPath => Path.Combine(Application.LocalUserAppDataPath, "MusicTagWinApp.log");

		private static void WriteLog(string text)
		{
			lock (logLock)
			{
				File.AppendAllText(LogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
			}
		}

		public static void InitContainer(string text) => WriteLog(text);

		public static void VerifyContainer(string text) => WriteLog(text);

		public static void ViewContainer(string text) => WriteLog(text);

		public static void RemoveContainer(string text) => WriteLog(text);

		public static void AwakeContainer(string text) => WriteLog(text);

		/// <summary>
		/// Writes an exception that ends the program to the log, with where it was caught.
		/// </summary>
		public static void LogException(Exception exception, string source) => WriteLog(source + ": " + exception);

		/// <summary>
		/// The message of an exception followed by those of its inner exceptions.
		/// </summary>
		public static string SearchContainer(Exception exception) => exception.InnerException == null ? exception.Message : exception.Message + " " + SearchContainer(exception.InnerException);

		#endregion

		#region Scaling

		/// <summary>
		/// The display scale factor, 1 at 96 dpi.
		/// </summary>
		public static float GetContainer() => dpiX / 96f;

		/// <summary>
		/// A length in pixels at 96 dpi scaled to the display; vertical lengths use the vertical dpi.
		/// </summary>
		public static int RateContainer(float pixels, bool vertical = false) => (int)(pixels * (vertical ? dpiY : dpiX) / 96f);

		public static int FindContainer() => WebSearchItemsLimit;

		#endregion

		#region Images

		/// <summary>
		/// An image of the resources by name; scaled to the display when scale is true.
		/// </summary>
		public static Image PushContainer(string name, bool scale)
		{
			Image image = (Image)Resources.ExcludeProducer.GetObject(name);
			return scale ? RunContainer(image, new Size(RateContainer(image.Width), RateContainer(image.Height, true)), true, InterpolationMode.HighQualityBicubic) : image;
		}

		public static Image QueryContainer(string name, Size size) => RunContainer((Image)Resources.ExcludeProducer.GetObject(name), size, true, InterpolationMode.HighQualityBicubic);

		public static Image DefineContainer(string name, Size size) => QueryContainer(name, size);

		public static Bitmap CompareContainer(Image image, float ratio, InterpolationMode mode) => RunContainer(image, new Size((int)(image.Width * ratio), (int)(image.Height * ratio)), true, mode);

		/// <summary>
		/// The image drawn as large as fits in the box, keeping its proportions; without enlarge a
		/// smaller image keeps its size. Null when it can't be drawn.
		/// </summary>
		public static Bitmap RunContainer(Image image, Size box, bool enlarge, InterpolationMode mode)
		{
			try
			{
				float scale = Math.Min((float)box.Width / image.Width, (float)box.Height / image.Height);
				if (!enlarge && scale > 1)
				{
					scale = 1;
				}
				Bitmap bitmap = new Bitmap((int)Math.Round(image.Width * scale), (int)Math.Round(image.Height * scale));
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.InterpolationMode = mode;
					graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
				}
				return bitmap;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The image as JPEG data of the given quality (0-100), or null when it can't be encoded.
		/// </summary>
		public static byte[] PatchContainer(Image image, long quality, InterpolationMode mode)
		{
			try
			{
				using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
				using (MemoryStream stream = new MemoryStream())
				{
					using (Graphics graphics = Graphics.FromImage(bitmap))
					{
						graphics.Clear(Color.White);
						graphics.InterpolationMode = mode;
						graphics.DrawImage(image, 0, 0, image.Width, image.Height);
					}
					EncoderParameters parameters = new EncoderParameters(1);
					parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
					bitmap.Save(stream, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), parameters);
					return stream.ToArray();
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The small shell icon of a file's type.
		/// </summary>
		public static Icon EnableContainer(string path)
		{
			const uint FILE_ATTRIBUTE_NORMAL = 0x80, SHGFI_ICON = 0x100, SHGFI_SMALLICON = 0x1, SHGFI_USEFILEATTRIBUTES = 0x10;
			InstanceSystemContainer.TokenContainer info = new InstanceSystemContainer.TokenContainer();
			InstanceSystemContainer.ListListener(path, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES);
			return Icon.FromHandle(info._ObjectContainer);
		}

		#endregion

		#region Files and folders

		public static string CancelContainer() => Path.GetTempPath();

		/// <summary>
		/// The program's folder, with a trailing separator.
		/// </summary>
		public static string CreateContainer() => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

		/// <summary>
		/// The file extension of a picture's MIME type, or the fallback for other types.
		/// </summary>
		public static string PublishContainer(string mime, string fallback) => mime != null && pictureExtensions.TryGetValue(mime, out string extension) ? extension : fallback;

		/// <summary>
		/// The save dialog filter of a picture's MIME type; empty for other types.
		/// </summary>
		public static string InterruptContainer(string mime)
		{
			string extension = PublishContainer(mime, null);
			return extension == null ? "" : extension.Substring(1).ToUpper() + "|*" + extension;
		}

		/// <summary>
		/// The cover file beside an audio file: same folder and name, the picture's extension.
		/// </summary>
		public static string ConnectContainer(string path, string extension) => Path.ChangeExtension(path, extension);

		/// <summary>
		/// The cover file that exists beside an audio file, or null.
		/// </summary>
		public static string OrderContainer(string path) => pictureExtensions.Values.Distinct().Select(e => ConnectContainer(path, e)).FirstOrDefault(File.Exists);

		/// <summary>
		/// The folder the lyric files of a folder's audio files are saved in: that folder.
		/// </summary>
		public static string PrintContainer(string folder) => Path.GetFullPath(folder);

		/// <summary>
		/// The name of an audio file's lyric file: the audio file's name with .lrc.
		/// </summary>
		public static string DisableContainer(string path, ConfigDescriptorState state) => Path.GetFileNameWithoutExtension(path) + ".lrc";

		/// <summary>
		/// The lyric file of an audio file.
		/// </summary>
		public static string CheckContainer(string path, ConfigDescriptorState state) => Path.Combine(PrintContainer(Path.GetDirectoryName(path)), DisableContainer(path, state));

		/// <summary>
		/// The lyric file to write for an audio file whose tags are being set to title and artist.
		/// </summary>
		public static string PrepareContainer(string path, string title, string artist) => CheckContainer(path, null);

		/// <summary>
		/// The lyric file of an audio file when it exists or create is true, else null.
		/// </summary>
		public static string NewContainer(string path, ConfigDescriptorState state, bool create)
		{
			string lyricFile = CheckContainer(path, state);
			return create || File.Exists(lyricFile) ? lyricFile : null;
		}

		/// <summary>
		/// The value, or the fallback when the value is blank.
		/// </summary>
		public static string PostContainer(string value, string fallback) => string.IsNullOrWhiteSpace(value) ? fallback : value;

		/// <summary>
		/// Clears the read-only flag of a file before it is written, when the user agreed to it.
		/// </summary>
		public static void DestroyContainer(FileInfo file, bool clearReadOnly)
		{
			if (clearReadOnly && file.Exists && file.IsReadOnly)
			{
				file.IsReadOnly = false;
			}
		}

		/// <summary>
		/// Opens the folder of a file with the file selected.
		/// </summary>
		public static void FlushContainer(string path)
		{
			IntPtr list = InstanceSystemContainer.InterruptListener(path);
			try
			{
				InstanceSystemContainer.ConnectListener(list, 0, IntPtr.Zero, 0);
			}
			finally
			{
				InstanceSystemContainer.PublishListener(list);
			}
		}

		/// <summary>
		/// A file size as text, e.g. 1536 gives "1.5 KB".
		/// </summary>
		public static string ChangeRegistry(long bytes)
		{
			string[] units = { "B", "KB", "MB", "GB", "TB" };
			double size = bytes;
			int unit = 0;
			while (size >= 1024 && unit < units.Length - 1)
			{
				size /= 1024;
				unit++;
			}
			return size.ToString("0.##") + " " + units[unit];
		}

		/// <summary>
		/// The name of the encoding lyric files are saved in.
		/// </summary>
		public static object StopContainer() => Encoding.GetEncoding(Settings.Default.SaveLrcFileDefaultEncoding).EncodingName;

		#endregion
	}
}
