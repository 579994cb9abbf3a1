/*
 * Reads tag data for a list of files on a background task, feeds the results back to the
 * batch-edit dialog, and keeps per-tag value tallies in step with the list selection and the combo
 * boxes. InterceptSpecification builds a WorkerProductStruct, detaches the list sorter and starts
 * QuerySpecification. QuerySpecification opens each file, gathers its attributes and reports
 * batches through a Progress object about every half second. When the task ends, the dialog
 * finishes the list update and posts PatchSpecification, which restores the sorter and passes
 * pending messages to RuleResolver. The small nested classes hold captured state for callbacks:
 * they count how many items carry each value per tag, record values that were added or removed,
 * and apply those records to the combo boxes.
 */
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Maps;
using MusicTag.Producers;
using MusicTag.States;
using MusicTagWinApp.Configurations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MusicTagWinApp.Structs
{
  /// <summary>
  /// Dialog for batch edit tag info.
  /// </summary>
  internal partial class ComposerProductStruct : Form
  {
    #region processing in backthread

    /// <summary>
    /// Data and parameters during background thread processing.
    /// </summary>
    private sealed partial class WorkerProductStruct
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void QuerySpecification()
      {
        // Only measures time between reports; it plays no part in which files are read.
        Stopwatch stopwatch = new Stopwatch();

        stopwatch.Start();
        // The batch of results waiting to go to the UI thread. Each entry pairs the list item with
        // its opened file object and the attributes the dialog resolved for it.
        List<(ProccesorList, StubResolver, Dictionary<string, string>)> multiReadInfos = new List<(ProccesorList, StubResolver, Dictionary<string, string>)>();

        // The loop index is a worker field rather than a local. InterceptSpecification resets it
        // to 0 before the task starts.
        for ( ; this.m_TokenizerIdentifier < this.m_ObjectIdentifier.Length ; this.m_TokenizerIdentifier++ )
        {
          // Cancellation is checked once per file, so a file already being read finishes before
          // the loop stops. Results collected so far are still reported after the loop.
          if ( this._SpecificationIdentifier.IsCancellationRequested )
            break;

          ProccesorList itemInfo = this.m_ObjectIdentifier[this.m_TokenizerIdentifier];

          string fullPath = Path.GetFullPath(itemInfo.instanceList);
          // Holds the file being processed, which the dialog's exception handling can use.
          this._ExporterIdentifier = new FileInfo(fullPath);

          Dictionary<string, string> destXmlAttrs = this._ComparatorIdentifier.ResolveParser(this._ExporterIdentifier);

          using ( var mp3 = new StubResolver(fullPath) )
          {
            // On success the four calls run in a fixed order. On failure, the file name (via
            // TestSetter) and the text from ResetParams are both recorded in the shared status
            // collector, which PatchSpecification reads later.
            if ( mp3.RateIdentifier() )
            {
              mp3.ViewIdentifier();
              mp3.PrintIdentifier();
              mp3.LogoutIdentifier(true);
              mp3.ForgotIdentifier();
            }
            else
            {
              m_ImporterIdentifier.CheckService((string)TestSetter(_ExporterIdentifier));
              m_ImporterIdentifier.CheckService(mp3.ResetParams());
            }
            // The object is added to the batch inside its using block. The report itself is
            // handled on the UI thread after the batch is handed over.
            multiReadInfos.Add((itemInfo, mp3, destXmlAttrs));

            // report every 0.5 seconds.
            if ( stopwatch.ElapsedMilliseconds >= 500 )
            {
              // A fresh list replaces the reported one because Progress delivers the report
              // asynchronously. Adding to the same list would change data the UI handler may still
              // be reading.
              m_PolicyIdentifier.Report(multiReadInfos);
              stopwatch.Restart();
              multiReadInfos = new List<(ProccesorList, StubResolver, Dictionary<string, string>)>();
            }
          }
        }
        // Sends whatever arrived since the last timed report. This covers runs shorter than 500
        // ms, which otherwise would report nothing.
        if ( multiReadInfos.Any() )
        {
          m_PolicyIdentifier.Report(multiReadInfos);
        }

        stopwatch.Stop();
      }

      /// <summary>
      /// Applying additional batch editing to the form after the process in the background.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void PatchSpecification()
      {
        // Restores the sorter that InterceptSpecification took off before processing. Sorting then
        // happens once here instead of on every inserted row.
        this._ComparatorIdentifier.queueContainer.ListViewItemSorter = this.m_RulesIdentifier;

        // The optional message pair chooses the call: Item2 true goes to MapAlgo, and false goes
        // to AssetAlgo, both with the Item1 text.
        if ( _MapperIdentifier.HasValue )
        {
          if ( _MapperIdentifier.Value.Item2 )
          {
            RuleResolver.MapAlgo(_MapperIdentifier?.Item1);
          }
          else
          {
            RuleResolver.AssetAlgo(_MapperIdentifier?.Item1);
          }
        }

        // The collected per-file messages are passed on only when the caller asked for error
        // display and the collector's WriteService returns a positive number.
        if ( this.getterIdentifier && m_ImporterIdentifier.WriteService() > 0 )
        {
          RuleResolver.MapAlgo(m_ImporterIdentifier.ToString());
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool CompareSetter()
      {
        return true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool CustomizeSetter()
      {
        return false;
      }

      /// <summary>
      /// Concatenates two objects that must both be strings. The casts throw if either is not a
      /// string; a null casts fine.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object LogoutSetter(object a, object b)
      {
        return (string)a + (string)b;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static object TestSetter(object a)
      {
        return ((FileSystemInfo)a).Name;
      }
    }

    /// <summary>
    /// Async void, so exceptions are not returned to the caller. The method sets up the worker,
    /// runs the read on the thread pool, and finishes the list update on return.
    /// </summary>
    private async void InterceptSpecification(RulesProduct frmProgress, ProccesorList[] itemInfos, bool listForMirror, (string, bool)? prevMsgWrapper, bool showErrorMessageBox, bool refreshStatusAllInfo)
    {
      var vd = new WorkerProductStruct()
      {
        m_EventIdentifier = frmProgress,

        m_ObjectIdentifier = itemInfos,

        m_ValIdentifier = listForMirror,

        _ComparatorIdentifier = this,

        _MapperIdentifier = prevMsgWrapper,

        getterIdentifier = showErrorMessageBox,
      };

      // cancel flag in backthread processing
      vd._SpecificationIdentifier = new CancellationTokenSource();

      // current Mp3 file in backthread processing, for exception handling.
      vd._ExporterIdentifier = null;

      vd.m_TokenizerIdentifier = 0;

      if ( vd.m_EventIdentifier != null )
      {
        // Hooks the worker's stop and include callbacks into the progress dialog, so that dialog
        // can drive the running task.
        vd.m_EventIdentifier.CloneContainer(vd.StopSpecification);

        vd.m_EventIdentifier.RateContainer(vd.IncludeSpecification);
      }

      // Progress captures the synchronization context current at construction. AddSpecification
      // therefore runs on that context, not on the worker thread.
      vd.m_PolicyIdentifier = new Progress<List<(ProccesorList, StubResolver, Dictionary<string, string>)>>(vd.AddSpecification);

      vd.m_ImporterIdentifier = new AnnotationListStatus();

      // Discard the sorter during the process.
      vd.m_RulesIdentifier = this.queueContainer.ListViewItemSorter;

      // With the sorter removed and BeginUpdate active, rows added by AddSpecification are neither
      // re-sorted nor redrawn one by one.
      this.queueContainer.ListViewItemSorter = null;

      this.queueContainer.BeginUpdate();

      Task task = Task.Run(new Action(vd.QuerySpecification), vd._SpecificationIdentifier.Token);

      // With a progress dialog the UI stays responsive while awaiting. Without one the UI thread
      // blocks, and reports posted to it meanwhile are run by DoEvents after the wait returns.
      if ( vd.m_EventIdentifier != null )
      {
        await task;
      }
      else
      {
        // wait until the backthread process has ended.
        task.Wait();
        // The UI thread was blocked during Wait, so queued Progress callbacks run here. Without
        // this, the last batches would arrive after EndUpdate and the list refresh.
        Application.DoEvents();
      }

      // Runs after every report has been processed and before EndUpdate, so the refresh sees the
      // complete list.
      this.NewDispatcher(3, refreshStatusAllInfo);
      this.queueContainer.EndUpdate();

      vd.m_EventIdentifier?.RestartContainer();

      // Posted rather than called directly, so sorter restoration and messages happen after the
      // current UI work completes.
      this.BeginInvoke(new Action(vd.PatchSpecification));
    }

    #endregion

    /// <summary>
    /// Keeps the per-tag tallies current as items are selected or deselected. The event args tell
    /// it which direction to count.
    /// </summary>
    private sealed class InterpreterServiceMock
    {
      public ComposerProductStruct _SingletonIdentifier;
      public ListViewItemSelectionChangedEventArgs m_InterceptorIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void CreateSpecification(ListViewItem instance, Action<string, Dictionary<string, int>, List<(string, bool)>, string> second)
      {
        var handler = new FieldProductStruct()
        {
          definitionIdentifier = this,
          customerIdentifier = instance,
          _CodeIdentifier = second,
        };

        // Hands the dialog's per-tag table to InsertResolver with OrderSpecification as the
        // callback. Each tag entry can then be adjusted for this one item.
        PageSystemConsumer.InsertResolver(this._SingletonIdentifier.CheckMerchant(), handler.OrderSpecification);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void DeleteSpecification(string id, Dictionary<string, int> reference, List<(string, bool)> parts, string reference2)
      {
        // A null or whitespace-only value is counted under the empty string, so all blank values
        // share one tally.
        reference2 = string.IsNullOrWhiteSpace(reference2) ? reference2 = "" : reference2;

        // Selecting increments the count and deselecting decrements it. For example, a value held
        // by one selected item drops to 0 on deselect, is removed, and is recorded as (value,
        // true) to delete it from the combo box.
        if ( reference.TryGetValue(reference2, out int tmp) )
        {
          if ( this.m_InterceptorIdentifier.IsSelected )
          {
            tmp++;
          }
          else
          {
            tmp--;
          }
          if ( tmp > 0 )
          {
            reference[reference2] = tmp;
          }
          else
          {
            reference.Remove(reference2);
            parts.Add((reference2, true));
          }
        }
        else if ( this.m_InterceptorIdentifier.IsSelected )
        {
          reference.Add(reference2, 1);

          parts.Add((reference2, false));
        }
      }
    }

    private sealed class FieldProductStruct
    {
      public ListViewItem customerIdentifier;
      public Action<string, Dictionary<string, int>, List<(string, bool)>, string> _CodeIdentifier;
      public InterpreterServiceMock definitionIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void OrderSpecification(KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)> param)
      {
        string tagName = param.Key;
        (Dictionary<string, int> valText2CountDictionary, List<(string, bool)> listChanged) = param.Value;

        // Reads this item's text for the tag, then forwards it to the DeleteSpecification-style
        // callback along with the tag's tallies.
        string reference2 = this.definitionIdentifier._SingletonIdentifier.InitDispatcher(this.customerIdentifier, tagName);

        this._CodeIdentifier(tagName, valText2CountDictionary, listChanged, reference2);
      }
    }

    private sealed class ClientIdentifier
    {
      public ComposerProductStruct serializerIdentifier;
      /// <summary>
      /// The search text used by StrategyIdentifier.ListSpecification.
      /// </summary>
      public string m_PredicateIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void ResetSpecification(KeyValuePair<string, ComboBox> ident)
      {
        string tagName = ident.Key;
        ComboBox cmb = ident.Value;

        (Dictionary<string, int> valText2CountDictionary, List<(string, bool)> listChanged) = this.serializerIdentifier.CheckMerchant()[tagName];

        // Runs CancelDispatcher on the combo box before its text is blanked. Both the counts and
        // the pending change list are then cleared, so the tag starts empty.
        this.serializerIdentifier.CancelDispatcher(cmb);

        cmb.Text = "";

        valText2CountDictionary.Clear();
        listChanged.Clear();
      }
    }

    private sealed class AuthenticationListListener
    {
      public ListViewItem m_InitializerIdentifier;
      public ClientIdentifier _RoleIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void ValidateSpecification(KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)> instance)
      {
        string tagName = instance.Key;
        (Dictionary<string, int> valText2CountDictionary, List<(string, bool)> listChanged) = instance.Value;

        string valText = this._RoleIdentifier.serializerIdentifier.InitDispatcher(this.m_InitializerIdentifier, tagName);

        // Tallies one item's value for a tag. A value is recorded as a pending addition only when
        // first seen, so the combo box gets each distinct value once.
        if ( valText2CountDictionary.TryGetValue(valText, out int textCount) )
        {
          textCount++;
          valText2CountDictionary[valText] = textCount;
        }
        else
        {
          valText2CountDictionary.Add(valText, 1);
          listChanged.Add((valText, false));
        }
      }
    }

    private sealed class PropertyIdentifier
    {
      public string writerIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool RestartSpecification(DecoratorAlgoMap.ColumnHeaderInfo spec)
      {
        // Exact, case-sensitive comparison of the column name with writerIdentifier. Both must be
        // strings.
        return EnableSetter(spec.Name, this.writerIdentifier);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool EnableSetter(object a, object b)
      {
        return (string)a == (string)b;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ConnectSetter()
      {
        return true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool QuerySetter()
      {
        return false;
      }
    }

    private sealed class StrategyIdentifier
    {
      public ListViewItem m_HelperIdentifier;
      public ClientIdentifier requestIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal bool ListSpecification(int task)
      {
        // Case-insensitive substring test on the given column. An empty search text matches every
        // row, because IndexOf returns 0 for it.
        return this.m_HelperIdentifier.SubItems[task].Text.IndexOf(this.requestIdentifier.m_PredicateIdentifier, StringComparison.OrdinalIgnoreCase) >= 0;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void RunSpecification(KeyValuePair<string, (Dictionary<string, int>, List<(string, bool)>)> param)
      {
        string tagName = param.Key;
        (Dictionary<string, int> valText2CountDictionary, List<(string, bool)> listChanged) = param.Value;

        // Uses the same counting rule as AuthenticationListListener.ValidateSpecification, with
        // the item reached through this class's fields.
        string valText = this.requestIdentifier.serializerIdentifier.InitDispatcher(this.m_HelperIdentifier, tagName);

        if ( valText2CountDictionary.TryGetValue(valText, out int textCount) )
        {
          textCount++;
          valText2CountDictionary[valText] = textCount;
        }
        else
        {
          valText2CountDictionary.Add(valText, 1);
          listChanged.Add((valText, false));
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool RunSetter()
      {
        return true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool MoveSetter()
      {
        return false;
      }
    }

    private sealed class AccountDatabaseItem
    {
      public ComposerProductStruct m_ProcessIdentifier;
      public StubResolver _PrototypeIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void LoginSpecification(KeyValuePair<string, ComboBox> value)
      {
        string tagName = value.Key;
        ComboBox cmb = value.Value;

        (_, List<(string, bool)> listChanged) = this.m_ProcessIdentifier.CheckMerchant()[tagName];

        this.m_ProcessIdentifier.CancelDispatcher(cmb);

        // Shows the single file's own value for the tag, and adds it as a choice only if it is not
        // blank.
        cmb.Text = this._PrototypeIdentifier.UpdateParams(value.Key);

        if ( !string.IsNullOrWhiteSpace(cmb.Text) )
        {
          cmb.Items.Add(cmb.Text);
        }
        else if ( cmb.Text == "" )
        {
          // Setting the text to a different value first ensures the final empty assignment is a
          // real change, even when the box was already empty.
          cmb.Text = "x";
          cmb.Text = "";
        }

        // Pending changes are discarded, not applied, because the choices were just set directly.
        listChanged.Clear();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void ChangeSpecification(KeyValuePair<string, ComboBox> instance)
      {
        var itemHandler = new RequestParamsCollection();

        string tagName = instance.Key;
        itemHandler.callbackIdentifier = instance.Value;
        ComboBox cmb = itemHandler.callbackIdentifier;

        var (valText2CountDictionary, listChanged) = this.m_ProcessIdentifier.CheckMerchant()[tagName];

        switch ( tagName )
        {
          // Lyrics skip the item-list update. One distinct empty value shows an empty box;
          // anything else shows the placeholder text.
          case "lyrics":
            // frame list + text.
            listChanged.Clear();
            this.m_ProcessIdentifier.CancelDispatcher(cmb);

            if ( valText2CountDictionary.Count == 1 )
            {
              if ( valText2CountDictionary.First().Key == "" )
              {
                if ( cmb.Text != "" )
                {
                  cmb.Text = "";
                }
                break;
              }
            }
            // The placeholder is assigned only when the text differs, which avoids repeated text
            // changes.
            if ( cmb.Text != "<keep>" )
            {
              cmb.Text = "<keep>";
            }
            break;

          default:
            // Applies queued additions and removals to the choices before clearing the queue, so
            // the same change is never applied twice.
            listChanged.ForEach(itemHandler.ConnectSpecification);
            listChanged.Clear();

            // With exactly one distinct value, the box shows it, except that one key for the
            // comment tag shows the placeholder instead. No values or several values also show the
            // placeholder.
            if ( valText2CountDictionary.Count == 1 )
            {
              string key = valText2CountDictionary.First().Key;

              if ( key == "Y\tT" && tagName == "comment" )
              {
                if ( cmb.Text != "<keep>" )
                {
                  cmb.Text = "<keep>";
                }
              }
              else
              {
                cmb.Text = key;
              }
            }
            else
            {
              if ( cmb.Text != "<keep>" )
              {
                cmb.Text = "<keep>";
              }
            }
            break;
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void ConcatSpecification(KeyValuePair<string, ComboBox> last)
      {
        string tagName = last.Key;
        ComboBox cmb = last.Value;

        (_, List<(string, bool)> listChanged) = this.m_ProcessIdentifier.CheckMerchant()[tagName];

        this.m_ProcessIdentifier.CancelDispatcher(cmb);

        // Only the text and pending changes are reset here. The value counts are left as they are.
        cmb.Text = "";

        listChanged.Clear();
      }
    }

    private sealed class RequestParamsCollection
    {
      public ComboBox callbackIdentifier;

      /// <summary>
      /// Add or remove an item text of the combo box.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void ConnectSpecification((string, bool) config)
      {
        (string itemText, bool doDelete) = config;

        // A null or empty text is never added or removed.
        if ( !string.IsNullOrEmpty(itemText) )
        {
          if ( doDelete )
          {
            this.callbackIdentifier.Items.Remove(itemText);
          }
          else
          {
            this.callbackIdentifier.Items.Add(itemText);
          }
        }
      }
    }

    private sealed class BroadcasterListListener
    {
      public CancellationTokenSource m_ThreadIdentifier;
      public TokenizerOrderProducer publisherIdentifier;
      public MappingParser errorIdentifier;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal void InstantiateSpecification()
      {
        // Cancels the token before calling PrepareIdentifier.
        this.m_ThreadIdentifier.Cancel();
        this.publisherIdentifier.PrepareIdentifier();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal string CustomizeSpecification()
      {
        // Invokes the delegate from SetOrder with the token source. A null result, or a null from
        // DisableOrder, becomes the empty string.
        return this.errorIdentifier.SetOrder().Invoke(this.m_ThreadIdentifier)?.DisableOrder() ?? "";
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ManageSetter()
      {
        return true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static bool ValidateSetter()
      {
        return false;
      }
    }
  }
}
