/*
 * Event handlers for a form that tags music files, plus one static helper for pictures. Most batch
 * handlers follow one sequence: check the selection in m_IteratorMapping, call
 * IdentifierMock.PushInterceptor with a message that AddDic builds from up to ten selected item
 * texts, get the items from RemoveMock, create a DicModelProducer from PopListener, pass both to a
 * worker method, and then call ViewSchema. Single-item branches read connectionSchema instead,
 * using CloneIdentifier() as the path of the current file. ViewModel is static and only changes
 * the regIdentifier flag of each picture it is given.
 */
using MusicTag.Annotations;
using MusicTag.Descriptors;
using MusicTag.Dispatcher;
using MusicTag.Identifiers;
using MusicTag.Producers;
using MusicTag.Readers;
using MusicTag.Wrappers;
using MusicTagWinApp.Bridges;
using MusicTagWinApp.Common;
using MusicTagWinApp.Consumers;
using MusicTagWinApp.Messages;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Web;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace MusicTag.Connections
{
    /// <summary>
    /// model table connector
    /// </summary>
    internal partial class MapModelConnector : Form
    {
        #region Visitors

        /// <summary>
        /// compress picture object
        /// </summary>
        /// <param name="pictures">picture data list</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Style", "IDE0019:使用模式匹配", Justification = "<挂起>")]
        public static void ViewModel(List<ProcMessage.RegistrySchemaBridge> pictures)
        {
            // One limits object is shared by every TagValue built in the loop below. The setting
            // is in kilobytes, so a setting of 300 gives a cap of 307200 bytes.
            DicObserverMessage limits = new DicObserverMessage();
            limits.annotationValue = Settings.Default.PictureSizeLimitsKB * 1024;
            // A zero or negative setting means no cap: with long.MaxValue, the length test below
            // passes for any byte array.
            if (limits.annotationValue <= 0L)
            {
                limits.annotationValue = long.MaxValue;
            }

            foreach (var picture in pictures)
            {
                TagValue tagValue = new TagValue();
                tagValue.m_PoolValue = limits;
                tagValue.m_DescriptorValue = picture;
                ListenerObserverMessage observer = new ListenerObserverMessage();
                observer.m_PolicyValue = tagValue;
                // The flag is cleared before the checks, so a picture that is skipped by the
                // continue below ends with regIdentifier false.
                observer.m_PolicyValue.m_DescriptorValue.regIdentifier = false;

                // A picture is left as it is only when all three tests pass: its byte length is
                // within the cap, its m_SystemIdentifier is in ProcMessage.CallIdentifier(), and
                // the format setting is "AUTO" or the type is "image/jpeg". For example, a 500 KB
                // "image/jpeg" picture with a 300 KB cap fails the first test and goes on to
                // InterruptProxy.
                if (observer.m_PolicyValue.m_DescriptorValue._ConfigIdentifier.Length <= observer.m_PolicyValue.m_PoolValue.annotationValue && ProcMessage.CallIdentifier().Contains(observer.m_PolicyValue.m_DescriptorValue.m_SystemIdentifier)
                    && (Settings.Default.PictureFormatLimits == "AUTO" || observer.m_PolicyValue.m_DescriptorValue.m_SystemIdentifier == "image/jpeg"))
                {
                    continue;
                }

                // The field starts as null, so the finally block disposes only an object that is
                // set during this attempt.
                observer.m_ObjectValue = null;
                // The delegates are set on the observer's own methods before InterruptProxy runs.
                // m_CodeValue holds eleven Func<bool> steps, in a fixed order.
                observer._SingletonValue = observer.EnableProxy;
                observer.m_TokenValue = observer.ResolveProxy;
                observer._CreatorValue = observer.CallProxy;
                observer.m_CodeValue = new Func<bool>[] { observer.VisitProxy, observer.LoginProxy, observer.SetProxy, observer.StopProxy, observer.InvokeProxy, observer.CloneProxy, observer.PrepareProxy, observer.FindProxy, observer.SetupProxy, observer.ValidateProxy, observer.FillProxy };

                try
                {
                    // regIdentifier becomes true exactly when InterruptProxy returns false.
                    observer.m_PolicyValue.m_DescriptorValue.regIdentifier = observer.InterruptProxy() == false;
                }
                catch (Exception ex)
                {
                    // A thrown exception also sets the flag to true. The message goes to the
                    // console and the loop goes on with the next picture, so one failure does not
                    // stop the rest.
                    observer.m_PolicyValue.m_DescriptorValue.regIdentifier = true;
                    Console.WriteLine("compress picture fail: " + ex.Message);
                }
                finally
                {
                    // This runs after success, failure and exception alike, and it is skipped only
                    // when m_ObjectValue was never set.
                    observer.m_ObjectValue?.Dispose();
                }
            }
        }
        /// <summary>
        /// get the index number at the start of a name
        /// </summary>
        /// <param name="info">file name</param>
        /// <returns>leading number, return it; leading digits not parsable, return 0; no leading digits, return -1</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        private int PrintModel(string info)
        {
            // The pattern matches only digits at the very start. "12 Song.mp3" gives "12", and
            // "Song 12" gives no match.
            var m = System.Text.RegularExpressions.Regex.Match(info, @"^\d+");
            if (m.Success)
            {
                // TryParse fails when the digit run is too large for an int, for example
                // "99999999999". That case returns 0, which keeps it apart from the -1 returned
                // when there are no digits.
                if (int.TryParse(m.Groups[0].Value, out int index))
                {
                    return index;
                }

                return 0;
            }

            return -1;
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RevertModel(object sender, EventArgs e)
        {
            // Each check takes a field key and a message from Resources. Because ||
            // short-circuits, the "discstr" check runs only after the "trackstr" check passes.
            Func<string, string, bool> check = FillDic;
            if (!check("trackstr", Resources.ExcludeConnection()) || !check("discstr", Resources.PopConnection()))
            {
                return;
            }

            // check whether to write fields
            if (m_IteratorMapping.SelectedItems.Count > 1 && !IdentifierMock.PushInterceptor(string.Format($"{Resources.InterruptContainer()}\n{AddDic()}", m_IteratorMapping.SelectedItems.Count)))
            {
                return;
            }

            // define selected items
            Dictionary<string, object> values = new Dictionary<string, object>();
            // Every entry of ReflectDic() adds its key and the text of its control, so values
            // holds one string for each edit field.
            foreach (var pair in ReflectDic())
            {
                values.Add(pair.Key, pair.Value.Text);
            }

            StubListener[] items = RemoveMock();
            if (items.Count() == 1)
            {
                // With one item, the picture list comes from connectionSchema. If "allpicturedata"
                // is not a list of that type, the as cast gives null, and null is what gets stored
                // under the key.
                if (connectionSchema != null)
                {
                    List<ProcMessage.RegistrySchemaBridge> pictures = connectionSchema["allpicturedata"] as List<ProcMessage.RegistrySchemaBridge>;
                    values.Add("allpicturedata", pictures);
                }
            }
            else if (items.Count() > 1)
            {
                // Write multiple album covers
                if (_BridgeSchema != null)
                {
                    // A list that exists but is empty adds no key at all. A null _BridgeSchema,
                    // handled below, adds an empty list instead. The first case leaves the covers
                    // alone and the second clears them.
                    if (_BridgeSchema.Any())
                    {
                        values.Add("allpicturedata", _BridgeSchema);
                    }
                }
                else
                {
                    // Clear album cover list
                    values.Add("allpicturedata", new List<ProcMessage.RegistrySchemaBridge>());
                }
            }
            else
            {
                // When nothing is selected, nothing is written.
                return;
            }

            // ViewSchema is called only after PopDic returns, so the producer already holds every
            // item's work when it is shown.
            DicModelProducer progress = new DicModelProducer(PopListener());
            PopDic(items, progress, values);
            progress.ViewSchema();
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetDic(object sender, EventArgs e)
        {
            // When PostParameter() has entries, they are applied with WriteDic. When it is empty
            // but ResetParameter has entries, ChangeDic runs instead. When both are empty, the two
            // menu entries are disabled.
            if (PrinterQueue.PostParameter().Any()) // has lyrics
            {
                // PostParameter().Count fills the format placeholder, and PopParameter() supplies
                // the list text shown in the prompt.
                if (!IdentifierMock.PushInterceptor(string.Format($"{Resources.RunContainer()}\n{PrinterQueue.PopParameter()}", PrinterQueue.PostParameter().Count)))
                {
                    return;
                }

                // Apply all of the lyrics
                DicModelProducer progress = new DicModelProducer(PopListener());
                WriteDic(progress);

                progress.ViewSchema();
            }
            else if (PrinterQueue.ResetParameter.Any()) // no lyrics, has lyrics song group id
            {
                if (!IdentifierMock.PushInterceptor(string.Format($"{Resources.SelectContainer()}\n{PrinterQueue.ChangeParameter()}", PrinterQueue.ResetParameter.Count)))
                {
                    return;
                }

                // Find the lyrics of the associated song
                DicModelProducer progress = new DicModelProducer(PopListener());
                ChangeDic(progress);
                progress.ViewSchema();
            }
            else
            {
                // Both entries are switched off because there is nothing left to apply or look up.
                m_AccountMapping.Enabled = false;
                invocationMapping.Enabled = false;
            }
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ComputeDic(object sender, EventArgs e)
        {
            // PostDic uses this key twice: it looks up the prompt label with
            // _ModelSchema.GetString, and it passes the key to the worker as "lyrics_handle".
            PostDic("menuStrip1.Batch.ReformatTimetag");
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DestroyDic(object sender, EventArgs e)
        {
            // Same path as the other batch handlers. Only the key sent to PostDic differs.
            PostDic("menuStrip1.Batch.RemoveTimetag");
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SortDic(object sender, EventArgs e)
        {
            // Same path as the other batch handlers. Only the key sent to PostDic differs.
            PostDic("menuStrip1.Batch.DeleteLinesOfBlankText");
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectDic(object sender, EventArgs e)
        {
            // Same path as the other batch handlers. Only the key sent to PostDic differs.
            PostDic("menuStrip1.Batch.DeleteHeadTags");
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QueryDic(object sender, EventArgs e)
        {
            // Same path as the other batch handlers. Only the key sent to PostDic differs.
            PostDic("menuStrip1.Batch.ImportLrcFile");
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitDic(object sender, EventArgs e)
        {
            // check whether to write fields
            if (!IdentifierMock.PushInterceptor(string.Format($"{Resources.StopContainer()}\n{AddDic()}", m_IteratorMapping.SelectedItems.Count)))
            {
                // Unlike RevertModel, this prompt is shown even for a single selected item.
                return;
            }

            // FlushDic gets the items exactly as RemoveMock returns them, and no count check comes
            // first.
            var index = RemoveMock();

            DicModelProducer progress = new DicModelProducer(PopListener());
            FlushDic(index, progress);

            progress.ViewSchema();
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string AddDic()
        {
            StringBuilder builder = new StringBuilder();

            int count = 0;
            // The prompt lists at most ten item texts, one per line. With 12 selected items, ten
            // lines are followed by "...". With exactly ten, the loop runs out of items before the
            // check, so no "..." is added.
            foreach (ListViewItem item in m_IteratorMapping.SelectedItems)
            {
                if (count >= 10)
                {
                    builder.Append("...");
                    break;
                }

                builder.Append($"{item.Text}\n");
                count++;
            }

            return builder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PostDic(string info)
        {
            int count = m_IteratorMapping.SelectedItems.Count;
            // Because || short-circuits, an empty selection returns before any prompt is built.
            // The prompt shows the localized label of info and the count.
            if (count == 0 || !IdentifierMock.PushInterceptor(string.Format($"{Resources.InterruptContainer()}({_ModelSchema.GetString(info)})\n{AddDic()}", count)))
            {
                return;
            }

            // The worker receives only the "lyrics_handle" entry, so no field values are written
            // by this path.
            Dictionary<string, object> values = new Dictionary<string, object> { { "lyrics_handle", info } };
            DicModelProducer progress = new DicModelProducer(PopListener());
            PopDic(RemoveMock(), progress, values);
            progress.ViewSchema();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExcludeDic(object i, EventArgs token)
        {
            // The dialog opens only when a file is loaded and PatchValue() returns true.
            if (connectionSchema != null && connectionSchema.PatchValue())
            {
                // The sender must be a Button whose Tag holds a field key. That key indexes both
                // ReflectDic() and connectionSchema.
                string key = (string)(i as Button).Tag;
                PropertyListenerDispatcher objPropertyListener = new PropertyListenerDispatcher();
                objPropertyListener.SetupParameter(this.connectionSchema);
                objPropertyListener.InterruptParameter(new string[] { key });
                objPropertyListener.RegisterParameter(new string[] { this.ReflectDic()[key].Text });
                if (objPropertyListener.ShowDialog() == DialogResult.OK)
                {
                    // The value picked in the dialog, StartParameter(), indexes
                    // UpdateIdentifier(). ComputeIdentifier turns it and the current text into the
                    // new text for the field.
                    ReflectDic()[key].Text = this.connectionSchema.ComputeIdentifier(key, ErrorSchemaBridge.UpdateIdentifier()[objPropertyListener.StartParameter()], ReflectDic()[key].Text);
                }
            }
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConcatDic(object init, EventArgs ivk)
        {
            if (connectionSchema != null && connectionSchema.PatchValue())
            {
                // Ten fixed field keys are used. Each one must be present in ReflectDic(), or the
                // indexers below throw.
                string[] keys = new[] { "title", "artist", "album", "year",
                                "genre", "albumartist", "composer", "lyricist", "comment", "lyrics" };
                PropertyListenerDispatcher objPropertyListener = new PropertyListenerDispatcher();
                objPropertyListener.SetupParameter(connectionSchema);
                objPropertyListener.InterruptParameter(keys);

                // The current value of each key comes from InterruptDic, in the same order as
                // keys, so names and values stay paired.
                objPropertyListener.RegisterParameter(keys.Select(new Func<string, string>(InterruptDic)).ToArray());
                if (objPropertyListener.ShowDialog() == DialogResult.OK)
                {
                    foreach (var item in keys)
                    {
                        // The one choice made in the dialog is applied to every one of the ten
                        // fields.
                        ReflectDic()[item].Text = connectionSchema.ComputeIdentifier(item, ErrorSchemaBridge.UpdateIdentifier()[objPropertyListener.StartParameter()], ReflectDic()[item].Text);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalcDic(object last, EventArgs visitor)
        {
            if (connectionSchema != null)
            {
                ResolverQueueConsumer objSelectMapping = new ResolverQueueConsumer();
                // The dialog is seeded with CloneIdentifier(), the same value that other handlers
                // use as the current file's path.
                objSelectMapping.RestartMapping(connectionSchema.CloneIdentifier());
                if (objSelectMapping.ShowDialog() == DialogResult.OK)
                {
                    ProccesorIdentifier proccesor = new ProccesorIdentifier();
                    proccesor.m_SetterIdentifier = this;
                    proccesor.m_WriterIdentifier = objSelectMapping.ManageMapping();
                    // The form and the value chosen in the dialog travel inside proccesor.
                    // ProducerMessage.OrderParameter gets PrinterQueue._ErrorQueue together with
                    // proccesor.ChangeWorker as the callback.
                    ProducerMessage.OrderParameter(PrinterQueue._ErrorQueue, new Action<string>(proccesor.ChangeWorker));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchDic(object i, EventArgs second)
        {
            object tag = null;
            // The Tag is read only from menu items. Any other sender, or an empty Tag, sends null
            // instead of a SOURCE. A non-null Tag of another type makes the cast throw.
            if (i is ToolStripMenuItem)
            {
                tag = (i as ToolStripMenuItem).Tag;
            }
            if (tag != null)
            {
                DisableModel((SOURCE)tag);
            }
            else
            {
                DisableModel(null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadDic(object i, EventArgs connection)
        {
            object tag = null;
            // Same Tag handling as SearchDic, but the result goes to EnableModel.
            if (i is ToolStripMenuItem)
            {
                tag = (i as ToolStripMenuItem).Tag;
            }
            if (tag != null)
            {
                EnableModel((SOURCE)tag);
            }
            else
            {
                EnableModel(null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CustomizeDic(object task, EventArgs caller)
        {
            object tag = null;
            // Same Tag handling as SearchDic, but the result goes to CheckModel.
            if (task is ToolStripMenuItem)
            {
                tag = (task as ToolStripMenuItem).Tag;
            }
            if (tag != null)
            {
                CheckModel((SOURCE)tag);
            }
            else
            {
                CheckModel(null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MoveDic(object spec, EventArgs pred)
        {
            // With several items selected, RateDic processes them all. With one, the lyrics text
            // box is saved beside the current file. With none, nothing happens.
            if (m_IteratorMapping.SelectedItems.Count > 1) // 多个
            {
                if (!IdentifierMock.PushInterceptor(string.Format($"{Resources.ValidateContainer()}\n{AddDic()}", m_IteratorMapping.SelectedItems.Count)))
                {
                    return;
                }

                var input = RemoveMock();
                var variant = new DicModelProducer(PopListener());
                RateDic(input, variant);
                variant.ViewSchema();
            }
            else if (m_IteratorMapping.SelectedItems.Count == 1)
            {
                // build associated file path
                if (connectionSchema != null && connectionSchema.PatchValue() && File.Exists(connectionSchema.CloneIdentifier()) && !string.IsNullOrWhiteSpace(m_PrototypeSchema.Text))
                {
                    try
                    {
                        ProxyQueue proxyValue = new ProxyQueue();

                        FileInfo fileInfo = new FileInfo(connectionSchema.CloneIdentifier());
                        // Both the folder part and the file-name part come from the full path of
                        // the current file.
                        proxyValue.SelectMapping(IdentifierMock.PrepareInterceptor(fileInfo.FullName));
                        proxyValue.StartMapping(IdentifierMock.SetupInterceptor(fileInfo.FullName, connectionSchema));

                        // The target path joins CancelMapping() and RunMapping() with a backslash.
                        string url = $@"{proxyValue.CancelMapping()}\{proxyValue.RunMapping()}";
                        if (!File.Exists(url))
                        {
                            // A new file is written with the encoding named in settings, and the
                            // path is reported through ReadInterceptor.
                            File.WriteAllText(url, m_PrototypeSchema.Text, Encoding.GetEncoding(Settings.Default.SaveLrcFileDefaultEncoding));
                            IdentifierMock.ReadInterceptor(string.Format(Resources.CollectConnection(), url));
                        }
                        else if (proxyValue.SetupMapping() == DialogResult.OK)
                        {
                            // When the file already exists, it is overwritten only if SetupMapping
                            // returns OK. This write uses RunMapping() as returned and the
                            // encoding chosen in proxyValue.
                            File.WriteAllText(proxyValue.RunMapping(), m_PrototypeSchema.Text, Encoding.GetEncoding(proxyValue.Encoding));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any I/O or encoding error is caught here and shown as a message, so the
                        // handler never throws.
                        IdentifierMock.CustomizeInterceptor(ex.Message);
                    }
                }
                else
                {
                    IdentifierMock.CustomizeInterceptor(Resources.CalcConnection());
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PushDic(object spec, System.EventArgs attr)
        {
            // With several items, ResetDic runs as a batch after a prompt. With one item,
            // CalculateDic(true) runs, which always opens the save dialog.
            if (m_IteratorMapping.SelectedItems.Count > 1)
            {
                if (!IdentifierMock.PushInterceptor(string.Format($"{Resources.CloneContainer() }\n{AddDic()}", m_IteratorMapping.SelectedItems.Count)))
                {
                    return;
                }

                StubListener[] entry = RemoveMock();
                DicModelProducer connection = new DicModelProducer(PopListener());
                ResetDic(entry, connection);
                connection.ViewSchema();
            }
            else if (m_IteratorMapping.SelectedItems.Count == 1)
            {
                // 另存图片
                CalculateDic(true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateDic(bool isasset)
        {
            // The file must be loaded, pass PatchValue(), and exist on disk, because the picture's
            // default path is built from its location.
            if (connectionSchema != null && connectionSchema.PatchValue() && File.Exists(connectionSchema.CloneIdentifier()))
            {
                List<ProcMessage.RegistrySchemaBridge> config = connectionSchema["allpicturedata"] as List<ProcMessage.RegistrySchemaBridge>;
                List<ProcMessage.RegistrySchemaBridge> variant = config;
                // visitorSchema is the index of the chosen picture. An index equal to or greater
                // than Count shows the AssetContainer message. A negative index throws in the
                // indexer and is handled by the catch below.
                if (variant != null && visitorSchema < variant.Count)
                {
                    try
                    {
                        ProcMessage.RegistrySchemaBridge item = variant[visitorSchema];
                        // A picture is saved only when it has a type and both _CallbackIdentifier
                        // and candidateIdentifier are positive. Any other picture gets the same
                        // message as a missing one.
                        if (item.m_SystemIdentifier != null && item._CallbackIdentifier > 0 && item.candidateIdentifier > 0)
                        {
                            string directory = Path.GetDirectoryName(connectionSchema.CloneIdentifier());
                            string content = Path.GetFileNameWithoutExtension(connectionSchema.CloneIdentifier());
                            // The path is the audio file's folder and base name plus an extension
                            // from LogoutInterceptor, with ".jpg" passed as its second argument.
                            // For "C:\Music\a.mp3" the path starts with "C:\Music\a".
                            string path = directory + @"\" + content + IdentifierMock.LogoutInterceptor(item.m_SystemIdentifier, ".jpg");
                            // When isasset is false and no file is at that path, the bytes are
                            // written straight away. Otherwise the save dialog opens, so an
                            // existing file is never replaced without it.
                            if (!isasset && !File.Exists(path))
                            {
                                File.WriteAllBytes(path, item._ConfigIdentifier);
                                IdentifierMock.ReadInterceptor(Resources.DestroyConnection());
                            }
                            else
                            {
                                string str = IdentifierMock.EnableInterceptor(item.m_SystemIdentifier);
                                // The filter is set only when EnableInterceptor returns text that
                                // is not blank. Otherwise the dialog keeps the filter it already
                                // had.
                                if (!string.IsNullOrWhiteSpace(str))
                                {
                                    comparatorSchema.Filter = str;
                                }
                                comparatorSchema.InitialDirectory = directory;
                                comparatorSchema.FileName = content;
                                if (comparatorSchema.ShowDialog() == DialogResult.OK)
                                {
                                    File.WriteAllBytes(comparatorSchema.FileName, item._ConfigIdentifier);
                                }
                            }
                        }
                        else
                        {
                            IdentifierMock.CustomizeInterceptor(Resources.AssetContainer());
                        }
                    }
                    catch (Exception ex)
                    {
                        IdentifierMock.CustomizeInterceptor($"{Resources.CreateContainer()}, {Resources.PublishContainer()}: {ex.Message}");
                    }
                }
                else
                {
                    IdentifierMock.CustomizeInterceptor(Resources.AssetContainer());
                }
            }
            else
            {
                IdentifierMock.CustomizeInterceptor(Resources.AssetContainer());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerifyDic(object sender, System.EventArgs attr)
        {
            InterpreterConsumerReader readInterpreter = new InterpreterConsumerReader();
            if (readInterpreter.ShowDialog() == DialogResult.OK)
            {
                StubListener[] item = RemoveMock();
                DicModelProducer record = new DicModelProducer(PopListener());
                // The dialog gets the itemInfo of each selected item, the producer, and CancelDic
                // as its per-item callback. The selection is not checked first.
                readInterpreter.RunObserver(item.Select(listener => listener.itemInfo).ToArray(), record, CancelDic);
                record.ViewSchema();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IncludeDic(object init, System.EventArgs second)
        {
            FilterListenerDispatcher objFilterListener = new FilterListenerDispatcher();
            if (objFilterListener.ShowDialog() == DialogResult.OK)
            {
                StubListener[] asset = RemoveMock();
                DicModelProducer filter = new DicModelProducer(PopListener());
                // ResetSchema() chooses the mode. One mode passes only the itemInfo strings with
                // SelectDic. The other passes (itemInfo, text, id) tuples that ManagerRecordDef
                // holds together with this form.
                if (objFilterListener.ResetSchema())
                {
                    objFilterListener.FlushSchema(asset.Select(new Func<StubListener, string>(listener => listener.itemInfo)).ToArray(), filter, SelectDic);
                }
                else
                {
                    ManagerRecordDef statInfo = new ManagerRecordDef();
                    statInfo.readerIdentifier = this;
                    statInfo.m_ValIdentifier = asset.Select(listener => (listener.itemInfo, listener.text, listener.id)).ToArray();
                    // statInfo keeps the tuples and the form, so its FlushWorker callback can work
                    // with both while ChangeSchema runs.
                    objFilterListener.ChangeSchema(statInfo.m_ValIdentifier, filter, QueryListener(), statInfo.FlushWorker);
                }
                // ViewSchema is called after either branch, using the one producer both branches
                // share.
                filter.ViewSchema();
            }
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ListDic(object info, EventArgs map)
        {
            MethodValueID dialog = new MethodValueID();
            // Because && short-circuits, SetupListener runs only after the dialog returns OK. Both
            // must succeed before the click.
            if (dialog.ShowDialog() == DialogResult.OK && dialog.SetupListener())
            {
                // PerformClick raises the Click handlers of regSchema, so this reuses whatever
                // action that button runs.
                regSchema.PerformClick();
            }
        }

        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestartDic(object init, System.EventArgs second)
        {
            // The control is disabled before RemoveInstance runs. RegisterDic is passed as its
            // callback, and nothing in this method enables the control again.
            m_IssuerMapping.Enabled = false;
            ValPredicateWrapper.RemoveInstance(false, new Action(RegisterDic));
        }
        #endregion Visitors
    }
}
