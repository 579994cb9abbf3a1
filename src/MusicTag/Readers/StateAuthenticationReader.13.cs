/*
 * Provides four helpers for this form. A factory builds click handlers that record a chosen text.
 * A runner executes a dispatcher update on a worker thread, and the attached form can cancel it. A
 * compressor re-encodes and shrinks photo bytes in escalating steps until they fit a byte limit. A
 * renamer converts file names on a worker thread and then reports counts to a progress form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTag.Dispatcher;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;

namespace MusicTag.Readers
{
	internal partial class StateAuthenticationReader : Form
	{
		/// <summary>
		/// Each returned handler captures its own text, so handlers built in a loop each write
		/// their own value to both the request and the task label.
		/// </summary>
		private EventHandler CreateTaskTextHandler(string text, SchemaPrinterConsumer.RequestGetterID request)
		{
			return (sender, e) =>
			{
				request._ThreadAlgo = text;
				_TaskDefinition.Text = text;
			};
		}

		private async void RunDispatcher(IssuerPrinterConsumer form, QueueAuthenticationDispatcher dispatcher)
		{
			CancellationTokenSource cts = new CancellationTokenSource();

			// The form's restart callback cancels the token and resets the form; SetupRules also
			// runs after the await completes.
			form.RestartRules(() =>
			{
				cts.Cancel();
				form.SetupRules();
			});

			string errmsgInfo = null;

			try
			{
				// If the token is cancelled before the task starts, the catch leaves errmsgInfo
				// null, so no message is shown.
				errmsgInfo = await Task.Run(() => ClassPrinterConsumer.UpdatePrinter(dispatcher, cts), cts.Token);
			}
			catch (OperationCanceledException)
			{
			}

			if (!string.IsNullOrWhiteSpace(errmsgInfo))
			{
				_MessageDefinition.Text = errmsgInfo;
			}

			form.SetupRules();
		}

		#region 图片压缩

		/// <summary>
		/// All three lambdas share and replace the captured image, disposing the previous one. The
		/// method returns false as soon as any helper yields null, and true once the buffer is
		/// within maxLength or keepOriginal short-circuits.
		/// </summary>
		private static bool CompressPhoto(SchemaPrinterConsumer.RequestGetterID photo, int maxSize, string format, long maxLength, bool keepOriginal)
		{
			Image image = null;

			Func<long, bool> compressQuality = quality =>
			{
				byte[] buffer = ValueItemComp.ExcludeAuthentication(image, quality, InterpolationMode.HighQualityBicubic);

				if (buffer == null)
				{
					return false;
				}

				photo.propertyAlgo = buffer;
				photo.m_WrapperAlgo = "image/jpeg";
				photo.testsAlgo = image.Width;
				photo._WorkerAlgo = image.Height;

				return true;
			};

			Func<bool> scaleDown = () =>
			{
				Bitmap bitmap = ValueItemComp.SortAuthentication(image, 0.75f, InterpolationMode.HighQualityBicubic);

				if (bitmap == null)
				{
					return false;
				}

				image.Dispose();
				image = bitmap;

				return compressQuality(85L);
			};

			Func<int, long, bool> resize = (size, quality) =>
			{
				Bitmap bitmap = ValueItemComp.ListAuthentication(image, new Size(size, size), false, InterpolationMode.HighQualityBicubic);

				if (bitmap == null)
				{
					return false;
				}

				image.Dispose();
				image = bitmap;

				return compressQuality(quality);
			};

			// A maxSize of 0 means no fixed edge, giving a ladder from 1200 px at quality 75 down
			// to 50 px at quality 10. Otherwise the edge stays fixed while quality drops.
			Func<bool>[] steps = maxSize == 0
				? new Func<bool>[]
				{
					() => resize(1200, 75L),
					() => resize(1200, 55L),
					() => resize(800, 75L),
					() => resize(800, 55L),
					() => resize(500, 75L),
					() => resize(500, 55L),
					() => resize(500, 30L),
					() => resize(300, 50L),
					() => resize(300, 30L),
					() => resize(100, 30L),
					() => resize(50, 10L)
				}
				: new Func<bool>[]
				{
					() => resize(maxSize, 75L),
					() => resize(maxSize, 50L),
					() => resize(maxSize, 30L),
					() => resize(maxSize, 10L)
				};

			using (MemoryStream ms = new MemoryStream(photo.propertyAlgo))
			{
				image = Image.FromStream(ms);

				try
				{

				// Example: maxSize 500 with an 800x600 image gives a longest edge of 800, which
				// differs from 500, so the image is resized to 500 at quality 85.
				if (maxSize != 0 && maxSize != Math.Max(image.Width, image.Height))
				{
					if (!resize(maxSize, 85L))
					{
						return false;
					}
				}
				else
				{
					if (keepOriginal)
					{
						return true;
					}

					// Re-encodes to JPEG when the MIME type is not in the accepted list, or when
					// JPG output is requested and the data is not already JPEG.
					if (!SchemaPrinterConsumer.VerifyAlgo().Contains(photo.m_WrapperAlgo) || (format == "JPG" && photo.m_WrapperAlgo != "image/jpeg"))
					{
						if (!compressQuality(85L))
						{
							return false;
						}
					}
				}

				int attempts = 0;
				int stepIndex = 0;

				// With maxSize 0, the first pass only re-encodes at quality 85. Later passes
				// shrink by 0.75 while both sides exceed 1200 and then walk the ladder. Running
				// out of steps returns false.
				while (photo.propertyAlgo.Length > maxLength)
				{
					if (maxSize != 0)
					{
						if (stepIndex >= steps.Length || !steps[stepIndex++]())
						{
							return false;
						}
					}
					else if (attempts > 0)
					{
						if (image.Width > 1200 && image.Height > 1200)
						{
							if (!scaleDown())
							{
								return false;
							}
						}
						else if (stepIndex >= steps.Length || !steps[stepIndex++]())
						{
							return false;
						}
					}
					else if (!compressQuality(85L))
					{
						return false;
					}

					attempts++;
				}
				}
				finally
				{
					// Disposes whichever image is current, including replacements made by the
					// lambdas.
					image.Dispose();
				}
			}

			return true;
		}

		#endregion

		#region 文件名简繁转换

		/// <summary>
		/// Cancellation only sets the token. The loop checks it before each file, so the file in
		/// progress finishes before the counts are reported.
		/// </summary>
		private async void RenameFiles(MapItemComp frmProgress, (string, string, int)[] itemInfos, bool isChs2Cht)
		{
			CancellationTokenSource cts = new CancellationTokenSource();
			FileInfo currentFile = null;
			int index = 0;
			int renamedCount = 0;
			int errorCount = 0;
			int skippedCount = 0;
			PrinterGetterID log = new PrinterGetterID();

			frmProgress.RestartRules(() =>
			{
				if (!cts.IsCancellationRequested)
				{
					cts.Cancel();
				}
			});

			await Task.Run(() =>
			{
				CandidatePrinter printer = new CandidatePrinter(true);
				CandidatePrinter.ConcatTokenizer();

				while (index < itemInfos.Length)
				{
					if (cts.IsCancellationRequested)
					{
						break;
					}

					string filePath = Path.GetFullPath(itemInfos[index].Item1);
					string directory = Path.GetDirectoryName(filePath);
					currentFile = new FileInfo(filePath);

					Action<string> reportError = message =>
					{
						string text = message ?? Resources.RevertInterceptor();
						ValueItemComp.GetAuthentication(filePath + ": " + text);
						// The log receives the file name and then the message as two entries.
						log.InstantiateDecorator(currentFile.Name);
						log.InstantiateDecorator(text);
					};

					string name = currentFile.Name;
					string displayName = isChs2Cht
						? ValInitializer.AssetStub().InvokeStub(name)
						: ValInitializer.ChangeStub().InvokeStub(name);

					if (name != displayName)
					{
						string destPath = Path.Combine(directory, displayName);

						try
						{
							File.Move(filePath, destPath);
							CandidatePrinter.UpdateTokenizer(filePath, destPath, printer);
							CandidatePrinter.InstantiateTokenizer(filePath, destPath);
							// Array elements are variables, so the tuple field is updated in place
							// with the new path.
							itemInfos[index].Item2 = destPath;
							renamedCount++;
						}
						catch (Exception e)
						{
							reportError(e.Message);
							errorCount++;
						}
					}
					else
					{
						// Names that convert to themselves are left untouched and counted as
						// skipped.
						skippedCount++;
					}

					index++;
				}

				printer.Dispose();
			}, cts.Token);

			// With an empty list, currentFile stays null and only the prefix text is shown. index
			// tells how many items were processed before a cancel.
			frmProgress.RunGetter(Resources.FlushState() + currentFile?.Name, index, itemInfos.Length, renamedCount, errorCount, skippedCount, itemInfos.Length);
		}

		#endregion
	}
}
