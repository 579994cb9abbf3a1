/*
 * Holds the background-work helpers of a form that edits music tag data. Two async methods each
 * build a small worker object, register its cancel callback with an AttributeCode through
 * ConnectAuthentication, run the worker on the thread pool, put the returned text into a text box
 * and then call InstantiateAuthentication. Nested holder classes carry state between the form and
 * these callbacks. RulesPublisherDispatcher repeatedly re-encodes and shrinks a cover picture
 * until its byte array fits a size limit. SchemaItemAttribute tallies names while keeping their
 * first-seen order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Descriptors;
using MusicTag.Records;
using MusicTagWinApp.Attributes;
using MusicTagWinApp.Common;
using MusicTagWinApp.Identifiers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Writers;
using Settings = MusicTagWinApp.Properties.Settings;

namespace MusicTag.Rules
{
	internal partial class WrapperAuthenticationRule : Form
	{
		/// <summary>
		/// The callback registered with ConnectAuthentication can cancel the worker's token.
		/// Passing the token to Task.Run only stops a task that has not started yet; if that
		/// happens the await throws, so neither the text box nor InstantiateAuthentication is
		/// updated.
		/// </summary>
		private async void CollectAdvisor(AttributeCode form, WriterPropertyRecord lyricInfo)
		{
			
				WrapperAuthenticationRule.RuleMethodWorker call = new WrapperAuthenticationRule.RuleMethodWorker();
			call.refAuthentication = form;
			call.valueAuthentication = lyricInfo;
			call.bridgeAuthentication = new CancellationTokenSource();
			call.refAuthentication.ConnectAuthentication(new Action(call.EnableWorker));
			this.stubMock.Text = await Task.Run<string>(new Func<string>(call.RevertWorker), call.bridgeAuthentication.Token);
			call.refAuthentication.InstantiateAuthentication();
		}

		/// <summary>
		/// Unlike CollectAdvisor, this writes to the text box only when the worker returns text
		/// that is not blank. A null, empty or whitespace result leaves the existing value in
		/// place.
		/// </summary>
		private async void RunAdvisor(AttributeCode form, FieldCode cti)
		{
			
				WrapperAuthenticationRule.DispatcherItemList item = new WrapperAuthenticationRule.DispatcherItemList();
			item.m_ProcAuthentication = form;
			item.objectThread = cti;
			item.m_ProducerAuthentication = new CancellationTokenSource();
			item.m_ProcAuthentication.ConnectAuthentication(new Action(item.CollectAdvisor));
			string ctg = await Task.Run<string>(new Func<string>(item.ForgotAdvisor), item.m_ProducerAuthentication.Token);
			if (!string.IsNullOrWhiteSpace(ctg))
					this.algoMock.Text = ctg;
			item.m_ProcAuthentication.InstantiateAuthentication();
		}

		private sealed class ContainerAuthentication
		{
			public ContainerAuthentication()
			{
			}

			public string m_ImporterAuthentication;

			public WrapperAuthenticationRule m_InstanceAuthentication;
		}

		/// <summary>
		/// Its handler has the (object, EventArgs) event signature and copies one string into two
		/// places: the record's field and the form's text box. This keeps the two values the same.
		/// </summary>
		private sealed class AlgoDispatcherConsumer
		{
			public AlgoDispatcherConsumer()
			{
			}

			internal void CallAdvisor(object def, EventArgs cust)
			{
				this.rulesAuthentication._ParserAttribute = this._WatcherAuthentication.m_ImporterAuthentication;
				this._WatcherAuthentication.m_InstanceAuthentication._CallbackMock.Text = this._WatcherAuthentication.m_ImporterAuthentication;
			}

			public InterpreterConsumerWriter.TemplatePublisherMapper rulesAuthentication;

			public WrapperAuthenticationRule.ContainerAuthentication _WatcherAuthentication;
		}

		private sealed class DispatcherItemList
		{
			public DispatcherItemList()
			{
			}

			/// <summary>
			/// This is the callback given to ConnectAuthentication. It cancels the token that
			/// ResetAttr receives and then calls InstantiateAuthentication.
			/// </summary>
			internal void CollectAdvisor()
			{
				this.m_ProducerAuthentication.Cancel();
				this.m_ProcAuthentication.InstantiateAuthentication();
			}

			internal string ForgotAdvisor()
			{
				return MusicTagWinApp.Writers.Instance.ResetAttr(this.objectThread, this.m_ProducerAuthentication);
			}

			public CancellationTokenSource m_ProducerAuthentication;

			public AttributeCode m_ProcAuthentication;

			public FieldCode objectThread;
		}

		private sealed class SchemaItemAttribute
		{
			public SchemaItemAttribute()
			{
			}

			/// <summary>
			/// Resolves the pair's key to a name through RunDispatcher and the list view item. The
			/// first time a name appears, it gets a count of 1 and is appended to the entries as
			/// (name, false). Later hits only raise the count. For example, names a, b, a give
			/// counts {a:2, b:1} and entries [(a,false), (b,false)].
			/// </summary>
			internal void RunAdvisor(KeyValuePair<string, ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>>> setup)
			{
				string key = setup.Key;
				ValueTuple<Dictionary<string, int>, List<ValueTuple<string, bool>>> value = setup.Value;
				Dictionary<string, int> counts = value.Item1;
				List<ValueTuple<string, bool>> entries = value.Item2;
				string name = this.valAuthentication.RunDispatcher(this._RegistryAuthentication, key);
				int count;
				if (counts.TryGetValue(name, out count))
				{
					counts[name] = count + 1;
					return;
				}
				counts.Add(name, 1);
				entries.Add(new ValueTuple<string, bool>(name, false));
			}

			public ListViewItem _RegistryAuthentication;

			public WrapperAuthenticationRule valAuthentication;
		}

		private sealed class ConsumerThread
		{
			public ConsumerThread()
			{
			}

			/// <summary>
			/// This is the byte-size ceiling that PushAdvisor's loop compares the encoded picture
			/// against.
			/// </summary>
			public long attrThread;
		}

		private sealed class MockThread
		{
			public MockThread()
			{
			}

			public InterpreterConsumerWriter.TemplatePublisherMapper _ItemThread;

			public WrapperAuthenticationRule.ConsumerThread methodThread;
		}

		private sealed class RulesPublisherDispatcher
		{
			public RulesPublisherDispatcher()
			{
			}

			/// <summary>
			/// Encodes the current image using the given long value. A null buffer means failure
			/// and leaves the record unchanged. On success it stores the bytes, marks the type as
			/// image/jpeg and records the width and height.
			/// </summary>
			internal bool UpdateAdvisor(long columnident)
			{
				{
					byte[] buffer = DispatcherStatusDescriptor.SetAttribute(this._CodeThread, columnident, InterpolationMode.HighQualityBicubic);
					if (buffer == null)
					{
						return false;
					}
					this.m_ThreadThread._ItemThread._DecoratorAttribute = buffer;
					this.m_ThreadThread._ItemThread.configurationAttribute = "image/jpeg";
					this.m_ThreadThread._ItemThread.m_WorkerAttribute = this._CodeThread.Width;
					this.m_ThreadThread._ItemThread._AdvisorAttribute = this._CodeThread.Height;
					return true;
				}
			}

			/// <summary>
			/// Builds a new bitmap with factor 0.75 and disposes the old image before replacing it.
			/// The new bitmap is then re-encoded at 85.
			/// </summary>
			internal bool TestAdvisor()
			{
				Bitmap bitmap = DispatcherStatusDescriptor.InitAttribute(this._CodeThread, 0.75f, InterpolationMode.HighQualityBicubic);
				if (bitmap == null)
				{
					return false;
				}
				this._CodeThread.Dispose();
				this._CodeThread = bitmap;
				return this.m_StatusThread(85L);
			}

			internal bool FindAdvisor(int startvalue, long row_attr)
			{
				// Fits the image into a square box with the given side. The old image is disposed
				// only after the new bitmap exists.
				Bitmap bitmap = DispatcherStatusDescriptor.StartAttribute(this._CodeThread, new Size(startvalue, startvalue), false, InterpolationMode.HighQualityBicubic);
				if (bitmap == null)
				{
					return false;
				}
				this._CodeThread.Dispose();
				this._CodeThread = bitmap;
				return this.m_StatusThread(row_attr);
			}

			/// <summary>
			/// The presets that follow pass (side, level) pairs to dispatcherThread. They run from
			/// (1200, 75) down to (50, 10), so later entries give smaller, coarser results.
			/// </summary>
			internal bool ExcludeAdvisor()
			{
				return this.dispatcherThread(1200, 75L);
			}

			internal bool AssetAdvisor()
			{
				return this.dispatcherThread(1200, 55L);
			}

			internal bool PostAdvisor()
			{
				return this.dispatcherThread(800, 75L);
			}

			internal bool ReadAdvisor()
			{
				return this.dispatcherThread(800, 55L);
			}

			internal bool RateAdvisor()
			{
				return this.dispatcherThread(500, 75L);
			}

			internal bool ReflectAdvisor()
			{
				return this.dispatcherThread(500, 55L);
			}

			internal bool CalculateAdvisor()
			{
				return this.dispatcherThread(500, 30L);
			}

			internal bool PrepareAdvisor()
			{
				return this.dispatcherThread(300, 50L);
			}

			internal bool CancelAdvisor()
			{
				return this.dispatcherThread(300, 30L);
			}

			internal bool CreateAdvisor()
			{
				return this.dispatcherThread(100, 30L);
			}

			internal bool InvokeAdvisor()
			{
				return this.dispatcherThread(50, 10L);
			}

			/// <summary>
			/// Loads the stored bytes as an image first. A type missing from the supported list, or
			/// a type other than JPEG when the JPG-only setting is on, is re-encoded at 85 before
			/// the size check.
			/// </summary>
			internal bool PushAdvisor()
			{
				MemoryStream memoryStream = new MemoryStream(this.m_ThreadThread._ItemThread._DecoratorAttribute);
				try
				{
					this._CodeThread = Image.FromStream(memoryStream);
					if (!InterpreterConsumerWriter.FindAttribute().Contains(this.m_ThreadThread._ItemThread.configurationAttribute) || (Settings.Default.PictureFormatLimits == "JPG" && this.m_ThreadThread._ItemThread.configurationAttribute != "image/jpeg"))
					{
						if (!this.m_StatusThread(85L))
						{
							return false;
						}
					}
					// pass counts loop rounds. step indexes the fallback array, so each fallback
					// is tried at most once.
					int pass = 0;
					int step = 0;
					// On the first round, an over-limit picture is only re-encoded at 85. After
					// that, pictures wider and taller than 1200 go through serializerThread.
					// Otherwise the next fallback in authenticationThread is tried. When all
					// fallbacks are used up, the method returns false. Any step that fails also
					// ends the method with false.
					while (this.m_ThreadThread._ItemThread._DecoratorAttribute.Length > this.m_ThreadThread.methodThread.attrThread)
					{
						if (pass <= 0)
						{
							if (!this.m_StatusThread(85L))
							{
								return false;
							}
						}
						else if (this._CodeThread.Width > 1200 && this._CodeThread.Height > 1200)
						{
							if (!this.serializerThread())
							{
								return false;
							}
						}
						else if (step < this.authenticationThread.Length)
						{
							if (!this.authenticationThread[step++]())
							{
								return false;
							}
						}
						else
						{
							return false;
						}
						pass++;
					}
					return true;
				}
				finally
				{
					if (memoryStream != null)
					{
						memoryStream.Dispose();
					}
				}
			}

			public Image _CodeThread;

			public Func<long, bool> m_StatusThread;

			public Func<int, long, bool> dispatcherThread;

			public Func<bool> serializerThread;

			public Func<bool>[] authenticationThread;

			public WrapperAuthenticationRule.MockThread m_ThreadThread;
		}

		private sealed partial class VisitorSerializerObject
		{
			public VisitorSerializerObject()
			{
			}

			/// <summary>
			/// Checking first means a token that is already cancelled is not cancelled again.
			/// </summary>
			internal void StopAdvisor()
			{
				if (!this.attributeThread.IsCancellationRequested)
				{
					this.attributeThread.Cancel();
				}
			}

			internal void InsertAdvisor()
			{
				// When there is no file, the concatenation adds null, so only the resource text is
				// passed. The resolver count is sent in two parameter positions.
				this.m_PublisherThread.SetupItem(Resources.AwakeProxy() + ((this.singletonThread != null) ? WrapperAuthenticationRule.UpdateBroadcaster(this.singletonThread) : null), this._PropertyThread, this.m_ResolverThread.Length, this.infoThread, this.m_ParameterThread, this.observerThread, this.m_ResolverThread.Length);
			}

			public bool m_ProxyThread;

			public CancellationTokenSource attributeThread;

			public RepositoryConsumerWriter m_PublisherThread;

			public FileInfo singletonThread;

			public int _PropertyThread;

			public TagItemAttribute m_PrototypeThread;

			public WrapperAuthenticationRule.TemplateAuthentication[] m_ResolverThread;

			public int infoThread;

			public int m_ParameterThread;

			public int observerThread;

			public Func<InterpreterConsumerWriter, string, bool> _DecoratorThread;

			public Dictionary<string, object> _FacadeThread;
		}
	}
}
