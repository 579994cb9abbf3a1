/*
 * A form's nested helpers report failures, find dialog windows and save settings asynchronously.
 * ManagerTokenizerWriter and ComposerAlgo build a message from a name and a detail and pass it to
 * ValueItemComp.MoveAuthentication. ReaderGetterRecord checks each window of a thread and collects
 * the handles of dialogs whose text matches one of three resource strings. The az state machine
 * captures form state, runs StrategyOrderAdapter.TestWriter on the thread pool, then calls
 * SetupRules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Composer;
using MusicTag.Dictionaries;
using MusicTag.Strategies;
using MusicTagWinApp;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Properties;

namespace MusicTag.Readers;

internal partial class StateAuthenticationReader : Form
{
	/// <summary>
	/// Pairs a caught exception with the ComposerAlgo whose names label it, so InvokeWriter can
	/// report both together.
	/// </summary>
	private sealed class ManagerTokenizerWriter
	{
		public Exception _RuleAlgo;

		public ComposerAlgo m_RoleAlgo;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ManagerTokenizerWriter()
		{
			RegisterSerializer(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void InvokeWriter()
		{
			// The label is _PageAlgo, or _UtilsAlgo when that is null, then a newline, then the
			// exception's message.
			ValueItemComp.MoveAuthentication((string)CalculateSerializer(m_RoleAlgo._PageAlgo ?? m_RoleAlgo._UtilsAlgo, "\n", _RuleAlgo.Message));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CalculateSerializer(object a, object b, object c)
		{
			// Each argument is cast to string, so a non-string argument throws
			// InvalidCastException, while a null string joins as empty.
			return (string)a + (string)b + (string)c;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CountSerializer()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MapSerializer()
		{
			return false;
		}
	}

	private sealed class ComposerAlgo
	{
		public string serviceAlgo;

		public string _PageAlgo;

		public string _UtilsAlgo;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ComposerAlgo()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void MapWriter()
		{
			using CandidatePrinter candidatePrinter = new CandidatePrinter(allowFormatError: false);
			// The printer is disposed when MapWriter returns, so UpdateTokenizer must finish its
			// work with it during this call.
			CandidatePrinter.UpdateTokenizer(serviceAlgo, _PageAlgo, candidatePrinter);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void CancelWriter()
		{
			// Uses the same _PageAlgo-then-_UtilsAlgo fallback as InvokeWriter, but follows the
			// newline with a resource string instead of an exception message.
			CancelSerializer((_PageAlgo ?? _UtilsAlgo) + "\n" + MusicTagWinApp.Properties.Resources.PushInterceptor());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ResolveSerializer()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AwakeSerializer()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CancelSerializer(object a)
		{
			ValueItemComp.MoveAuthentication((string)a);
		}
	}

	private sealed class ReaderGetterRecord
	{
		public int visitorAlgo;

		public StringBuilder iteratorAlgo;

		public StringBuilder m_ContainerAlgo;

		public List<IntPtr> m_ExceptionAlgo;

		public ExporterInitializerStrategy.CustomerFactoryManager baseAlgo;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReaderGetterRecord()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool CustomizeWriter(ProcessThread last)
		{
			// Filters threads: true for every thread except the one whose Id equals visitorAlgo.
			return last.Id != visitorAlgo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void ChangeWriter(ProcessThread ident)
		{
			// The callback delegate is created on first use and kept in baseAlgo, so later calls
			// reuse the same instance.
			ExporterInitializerStrategy.SelectExpression(ident.Id, baseAlgo ?? (baseAlgo = new ExporterInitializerStrategy.CustomerFactoryManager(UpdateWriter)), IntPtr.Zero);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal bool UpdateWriter(nint v, int ordPosition)
		{
			string value = null;
			// Fills iteratorAlgo for handle v, limited to the builder's current capacity.
			ExporterInitializerStrategy.InitExpression(v, this.iteratorAlgo, this.iteratorAlgo.Capacity);
			if (ResetSerializer(this.iteratorAlgo.ToString(), "#32770"))
			{
				// m_ContainerAlgo receives the window's text, limited to its capacity. It is read
				// only for windows whose first text equals "#32770".
				ExporterInitializerStrategy.ResetExpression((IntPtr)v, 13, this.m_ContainerAlgo.Capacity, this.m_ContainerAlgo);
				value = this.m_ContainerAlgo.ToString();
				// The handle is recorded only when the text equals one of the three resource
				// strings. Any other text returns early.
				if (value != MusicTagWinApp.Properties.Resources.ManageConfig() && value != MusicTagWinApp.Properties.Resources.CloneConfig() && value != MusicTagWinApp.Properties.Resources.RevertTag())
				{
					return true;
				}
				this.m_ExceptionAlgo.Add((IntPtr)v);
			}
			// Returns true in every case, so it never signals a stop.
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ManageSerializer()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DisableSerializer()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ResetSerializer(object a, object b)
		{
			return (string)a == (string)b;
		}
	}

	private partial struct az : IAsyncStateMachine
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		void IAsyncStateMachine.MoveNext()
		{
			// lr is the resume point: 0 means resuming after the await, and -2 means finished.
			int num = this.lr;
			try
			{
				TaskAwaiter taskAwaiter;
				if (num != 0)
				{
					StrategyOrderAdapter strategyOrderAdapter = new StrategyOrderAdapter
					{
						m_ManagerAlgo = this.lt
					};
					this.lt.RunRequest();
					strategyOrderAdapter._ParameterAlgo = new AppSettingData
					{
						ListViewFileSetting = this.lt.IncludeInitializer()
					};
					// Position, size and maximized state are saved only while the form is visible,
					// so a hidden form keeps its earlier values.
					if (this.lt.Visible)
					{
						this.lt.MainFormPosSizeInfo.Location = this.lt.Location;
						this.lt.MainFormPosSizeInfo.Size = this.lt.Size;
						this.lt.MainFormPosSizeInfo.Maximized = this.lt.WindowState == FormWindowState.Maximized;
					}
					taskAwaiter = PrintSerializer(Task.Run(new Action(strategyOrderAdapter.TestWriter)));
					if (!taskAwaiter.IsCompleted)
					{
						num = (this.lr = 0);
						this.lu = taskAwaiter;
						// Suspends here. The builder calls MoveNext again when the task completes,
						// entering the else branch.
						this.ls.AwaitUnsafeOnCompleted(ref taskAwaiter, ref this);
						return;
					}
				}
				else
				{
					taskAwaiter = this.lu;
					this.lu = default(TaskAwaiter);
					num = (this.lr = -1);
				}
				// Rethrows any exception from TestWriter, which the catch below hands to the
				// builder.
				taskAwaiter.GetResult();
				form.SetupRules();
			}
			catch (Exception exception)
			{
				// A failure marks the machine finished and faults the returned task, so SetupRules
				// does not run.
				this.lr = -2;
				this.ls.SetException(exception);
				return;
			}
			this.lr = -2;
			this.ls.SetResult();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[DebuggerHidden]
		void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine stateMachine)
		{
			ls.SetStateMachine(stateMachine);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static TaskAwaiter PrintSerializer(object a)
		{
			return ((Task)a).GetAwaiter();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IncludeSerializer()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ListSerializer()
		{
			return false;
		}
	}
}
