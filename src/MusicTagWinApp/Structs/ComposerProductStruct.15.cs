/*
 * Runs work started by the form off the UI thread and writes the results into its controls, and
 * collects and re-encodes image data held by small state objects. Each InsertSpecification
 * overload puts the form and its input into a context object and registers that object's callback
 * with the form through InitIdentifier. It then awaits the context's worker on the thread pool,
 * writes the returned text into a control, and calls PrepareIdentifier. ContainerServiceMock
 * decodes stored image bytes and retries resize or encode steps until the bytes fit a limit. It
 * writes the new bytes, type and dimensions back into the shared ResolverServiceMock reached
 * through ContextProductStruct.
 */
namespace MusicTagWinApp.Structs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using MusicTag.Annotations;
    using MusicTag.Consumers;
    using MusicTag.Descriptors;
    using MusicTag.Producers;
    using MusicTag.States;
    using MusicTagWinApp.Common;
    using MusicTagWinApp.Configurations;

    internal partial class ComposerProductStruct : Form
    {
        /// <summary>
        /// Registers runCtx.InstantiateSpecification with the form before the worker starts, so the
        /// form can reach this run while the await is pending. As an async void method, it offers
        /// callers nothing to await.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void InsertSpecification(TokenizerOrderProducer form, MappingParser lyricInfo)
        {
            BroadcasterListListener runCtx = new BroadcasterListListener
            {
                publisherIdentifier = form,
                errorIdentifier = lyricInfo,
            };
            // The token source is created before InitIdentifier and Task.Run, because both of
            // those use runCtx.
            runCtx.m_ThreadIdentifier = new CancellationTokenSource();
            runCtx.publisherIdentifier.InitIdentifier(runCtx.InstantiateSpecification);
            ComboBox gtiInfo = m_MockInterpreter;
            // The returned text replaces the combo box text even when it is empty, unlike the
            // WrapperResolver overload.
            gtiInfo.Text = await Task.Run(runCtx.CustomizeSpecification, runCtx.m_ThreadIdentifier.Token);
            // Runs after the await finishes without an exception.
            runCtx.publisherIdentifier.PrepareIdentifier();
        }

        /// <summary>
        /// Same flow as the MappingParser overload, but this context's callback, CalcSpecification,
        /// cancels the token and calls PrepareIdentifier itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void InsertSpecification(TokenizerOrderProducer form, WrapperResolver cti)
        {
            TestsIdentifier runCtx = new TestsIdentifier
            {
                m_UtilsIdentifier = form,
                m_TemplateIdentifier = cti,
                invocationIdentifier = new CancellationTokenSource(),
            };
            runCtx.m_UtilsIdentifier.InitIdentifier(runCtx.CalcSpecification);
            // The token given to Task.Run only stops the worker from starting if cancel comes
            // first. CheckSpecification also receives the whole token source.
            string result = await Task.Run(runCtx.CheckSpecification, runCtx.invocationIdentifier.Token);
            // Null, empty or whitespace results leave the previous _RepositoryInterpreter text in
            // place.
            if (!string.IsNullOrWhiteSpace(result))
            {
                _RepositoryInterpreter.Text = result;
            }
            runCtx.m_UtilsIdentifier.PrepareIdentifier();
        }

        /// <summary>
        /// Per-item context that counts how often each derived key occurs for one list view item.
        /// </summary>
        private sealed class RegServiceWatcher
        {
            public ListViewItem reponseIdentifier;
            public ComposerProductStruct m_AccountIdentifier;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public RegServiceWatcher()
            {
                CallSetter(this);
            }
            /// <summary>
            /// Tallies each key in fields and adds it to items only the first time it appears, so
            /// items keeps distinct keys in first-seen order. For example, keys a, a, b give fields
            /// {a: 2, b: 1} and items [(a, false), (b, false)].
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void VerifySpecification(KeyValuePair<string, (Dictionary<string, int> fields, List<(string, bool Checked)> items)> i)
            {
                var kvp = i.Key;
                (Dictionary<string, int> fields, List<(string, bool Checked)> items) valueTuple = i.Value;
                var listErrors = valueTuple.fields;
                var listItems = valueTuple.items;

                // The counted key comes from InitDispatcher on the item and pair key, not from the
                // pair key itself, so different pair keys can share one count.
                string errorKey = m_AccountIdentifier.InitDispatcher(reponseIdentifier, kvp);
                if (listErrors.TryGetValue(errorKey, out int count))
                {
                    count++;
                    listErrors[errorKey] = count;
                }
                else
                {
                    listErrors.Add(errorKey, 1);
                    // New entries start unchecked.
                    listItems.Add((errorKey, false));
                }
            }
        }

        private sealed class InstanceContainerDescriptor
        {
            public string m_ObserverIdentifier;
            public ComposerProductStruct composerIdentifier;
        }

        /// <summary>
        /// Its handler has the (object, EventArgs) shape of an event handler and ignores both
        /// arguments.
        /// </summary>
        private sealed class ModelListStatus
        {
            public StubResolver.ResolverServiceMock managerIdentifier;
            public InstanceContainerDescriptor m_WatcherIdentifier;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void StartSpecification(object def, EventArgs attr)
            {
                // One stored string goes to two places: the shared ResolverServiceMock and the
                // form's _InterpreterContainer text.
                managerIdentifier.m_AnnotationParams = m_WatcherIdentifier.m_ObserverIdentifier;
                m_WatcherIdentifier.composerIdentifier._InterpreterContainer.Text = m_WatcherIdentifier.m_ObserverIdentifier;
            }
        }

        /// <summary>
        /// Context for the WrapperResolver overload of InsertSpecification. One token source both
        /// cancels the worker and is handed to it.
        /// </summary>
        private sealed class TestsIdentifier
        {
            public CancellationTokenSource invocationIdentifier;
            public TokenizerOrderProducer m_UtilsIdentifier;
            public WrapperResolver m_TemplateIdentifier;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void CalcSpecification()
            {
                // Cancels before calling PrepareIdentifier, so the worker sees the cancel request
                // before the form is set up again.
                invocationIdentifier.Cancel();
                m_UtilsIdentifier.PrepareIdentifier();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal string CheckSpecification()
            {
                return DispatcherParserAnnotation.RestartProduct(m_TemplateIdentifier, invocationIdentifier);
            }
        }

        /// <summary>
        /// Holds the limits PushEvent reads. taskIdentifier is the wanted larger side, where 0
        /// keeps the current size. _WorkerIdentifier is compared with "JPG". _FieldIdentifier is
        /// the byte length the output must not exceed.
        /// </summary>
        private sealed class FacadeIdentifier
        {
            public int taskIdentifier;
            public string _WorkerIdentifier;
            public long _FieldIdentifier;
        }

        private sealed class ContextProductStruct
        {
            public StubResolver.ResolverServiceMock contextIdentifier;
            public FacadeIdentifier m_ServerIdentifier;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ContextProductStruct()
            {
                SetupSetter(this);
            }
        }

        /// <summary>
        /// Holds the working image and the delegates PushEvent chooses between. The step methods
        /// below fix a size and a second argument, so they can fill m_StructIdentifier or
        /// producerIdentifier.
        /// </summary>
        private sealed class ContainerServiceMock
        {
            public Image poolIdentifier;
            public Func<long, bool> m_ConfigIdentifier;
            public Func<int, long, bool> setterIdentifier;
            public bool _BridgeIdentifier;
            public Func<bool> producerIdentifier;
            public Func<bool>[] m_StructIdentifier;
            public ContextProductStruct m_ListenerIdentifier;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool WriteSpecification(long value)
            {
                // A null result leaves the stored bytes, type and dimensions unchanged.
                byte[] array = RuleResolver.ReflectAlgo(poolIdentifier, value, InterpolationMode.HighQualityBicubic);
                if (array == null)
                {
                    return false;
                }
                // On success the bytes, type and the image's current width and height are written
                // together, so they describe the same image.
                m_ListenerIdentifier.contextIdentifier.m_IndexerParams = array;
                m_ListenerIdentifier.contextIdentifier.expressionParams = "image/jpeg";
                m_ListenerIdentifier.contextIdentifier.m_ConnectionParams = poolIdentifier.Width;
                m_ListenerIdentifier.contextIdentifier._BaseParams = poolIdentifier.Height;
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ComputeSpecification()
            {
                // The old image is disposed only after scaling succeeds, so a failed scale keeps
                // the current image usable.
                Bitmap scaled = RuleResolver.InterruptAlgo(poolIdentifier, 0.75f, InterpolationMode.HighQualityBicubic);
                if (scaled == null)
                {
                    return false;
                }
                poolIdentifier.Dispose();
                poolIdentifier = scaled;
                // Always encodes the scaled image with 85, whatever the earlier setting.
                return m_ConfigIdentifier(85L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CloneSpecification(int config_min, long IDtoken)
            {
                // The target is a square of config_min by config_min, for example 800 gives
                // Size(800, 800). The false argument goes unchanged to PushAlgo.
                Bitmap resized = RuleResolver.PushAlgo(poolIdentifier, new Size(config_min, config_min), false, InterpolationMode.HighQualityBicubic);
                if (resized == null)
                {
                    return false;
                }
                // Swaps in the resized image only on success, then hands IDtoken to
                // m_ConfigIdentifier.
                poolIdentifier.Dispose();
                poolIdentifier = resized;
                return m_ConfigIdentifier(IDtoken);
            }

            /// <summary>
            /// The fixed-size steps below pass these pairs to setterIdentifier, in order: 1200/75,
            /// 1200/55, 800/75, 800/55, 500/75, 500/55, 500/30, 300/50, 300/30, 100/30 and 50/10.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InvokeSpecification()
            {
                return setterIdentifier(1200, 75L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool DefineSpecification()
            {
                return setterIdentifier(1200, 55L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool RateSpecification()
            {
                return setterIdentifier(800, 75L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ViewSpecification()
            {
                return setterIdentifier(800, 55L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool FillSpecification()
            {
                return setterIdentifier(500, 75L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ForgotSpecification()
            {
                return setterIdentifier(500, 55L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PrintSpecification()
            {
                return setterIdentifier(500, 30L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool LogoutSpecification()
            {
                return setterIdentifier(300, 50L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ResolveSpecification()
            {
                return setterIdentifier(300, 30L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool RevertSpecification()
            {
                return setterIdentifier(100, 30L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool SelectEvent()
            {
                return setterIdentifier(50, 10L);
            }

            /// <summary>
            /// These four steps keep the size set in taskIdentifier and vary only the second
            /// argument: 75, 50, 30 and 10.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool DestroyEvent()
            {
                return setterIdentifier(m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier, 75L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool ReadEvent()
            {
                return setterIdentifier(m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier, 50L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PublishEvent()
            {
                return setterIdentifier(m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier, 30L);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool InterruptEvent()
            {
                return setterIdentifier(m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier, 10L);
            }

            /// <summary>
            /// Returns true when the stored bytes end within _FieldIdentifier. Returns false when a
            /// step fails or no steps remain.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool PushEvent()
            {
                using (MemoryStream memoryStream = new MemoryStream(m_ListenerIdentifier.contextIdentifier.m_IndexerParams))
                {
                    poolIdentifier = Image.FromStream(memoryStream);
                    // Leaves the size alone when no size is set or the larger side already
                    // matches. For example, taskIdentifier 800 and a 800x600 image skip the
                    // resize.
                    if (m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier == 0 || m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier == Math.Max(poolIdentifier.Width, poolIdentifier.Height))
                    {
                        // With _BridgeIdentifier set, an image whose size already fits returns at
                        // once, without checking type or byte length.
                        if (_BridgeIdentifier)
                        {
                            return true;
                        }
                        // Re-encodes with 85 when the type is not in StopParams, or when JPG is
                        // required and the type is not image/jpeg. For example, image/png with
                        // "JPG" is re-encoded even if image/png is listed.
                        if (!(StubResolver.StopParams().Contains(m_ListenerIdentifier.contextIdentifier.expressionParams) && (m_ListenerIdentifier.m_ServerIdentifier._WorkerIdentifier != "JPG" || m_ListenerIdentifier.contextIdentifier.expressionParams == "image/jpeg")) && !m_ConfigIdentifier(85L))
                        {
                            return false;
                        }
                    }
                    else if (!setterIdentifier(m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier, 85L))
                    {
                        return false;
                    }

                    // attempt counts completed loop passes. stepIndex is the next entry of
                    // m_StructIdentifier and only moves forward.
                    int attempt = 0;
                    int stepIndex = 0;
                    // The length is read again each pass, so progress depends on each step storing
                    // smaller bytes in m_IndexerParams.
                    while (m_ListenerIdentifier.contextIdentifier.m_IndexerParams.Length > m_ListenerIdentifier.m_ServerIdentifier._FieldIdentifier)
                    {
                        bool succeeded;
                        // With a set size, only the step list is used. Without one, the first pass
                        // re-encodes at 85. Later passes use producerIdentifier while both sides
                        // exceed 1200, otherwise the step list.
                        if (m_ListenerIdentifier.m_ServerIdentifier.taskIdentifier != 0)
                        {
                            if (stepIndex >= m_StructIdentifier.Length)
                            {
                                return false;
                            }
                            succeeded = m_StructIdentifier[stepIndex++]();
                        }
                        else if (attempt <= 0)
                        {
                            succeeded = m_ConfigIdentifier(85L);
                        }
                        else if (poolIdentifier.Width > 1200 && poolIdentifier.Height > 1200)
                        {
                            succeeded = producerIdentifier();
                        }
                        else
                        {
                            if (stepIndex >= m_StructIdentifier.Length)
                            {
                                return false;
                            }
                            succeeded = m_StructIdentifier[stepIndex++]();
                        }

                        // Any failed step stops the whole process without trying further steps.
                        if (!succeeded)
                        {
                            return false;
                        }
                        attempt++;
                    }
                }
                return true;
            }
        }

        private sealed partial class RecordContainerDescriptor
        {
            public CancellationTokenSource m_RefIdentifier;
            public RulesProduct m_VisitorIdentifier;
            public FileInfo _FilterIdentifier;
            public int _StubIdentifier;
            public ValueTuple<string, string, int>[] m_ProxyIdentifier;
            public int m_PageIdentifier;
            public int _CreatorIdentifier;
            public int consumerIdentifier;
            public AnnotationListStatus _ParamIdentifier;
            public bool _AttributeIdentifier;
            /// <summary>
            /// Cancels only once, so repeated calls do not request cancellation again.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void FlushEvent()
            {
                if (!m_RefIdentifier.IsCancellationRequested)
                {
                    m_RefIdentifier.Cancel();
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void ReflectEvent()
            {
                // Passes null for the second PrepareSetter argument when no file is set. It sends
                // m_ProxyIdentifier.Length in two argument positions, and the entries themselves
                // are not read here.
                m_VisitorIdentifier.ConnectContainer((string)PrepareSetter(MusicTagWinApp.Properties.Resources.RemoveDecorator(), _FilterIdentifier != null ? IncludeSetter(_FilterIdentifier) : null), _StubIdentifier, m_ProxyIdentifier.Length, m_PageIdentifier, _CreatorIdentifier, consumerIdentifier, m_ProxyIdentifier.Length);
            }
        }
    }
}
