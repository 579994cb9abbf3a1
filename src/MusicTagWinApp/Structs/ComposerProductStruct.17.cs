/*
 * Runs a batch operation over a set of tag records on a background task while a progress form
 * stays responsive, then builds a summary message for the caller. LoginDispatcher loads a shared
 * state object with the items, option flags and counters, wires cancel and progress callbacks into
 * the progress form, awaits the background work, and picks a message from the counters. The nested
 * classes hold per-item and per-run state for that work: the item loop counts successes and
 * failures, logs each problem, and records it in a status collection. That collection's text
 * becomes part of the final message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MusicTag.Annotations;
using MusicTag.Consumers;
using MusicTag.Descriptors;
using MusicTag.Filter;
using MusicTag.States;
using MusicTagWinApp.Configurations;
using MusicTagWinApp.Properties;
#region
// ReSharper disable RedundantNullableFlowAttribute
// ReSharper disable LocalizableElement
// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable PossibleNullReferenceException
#endregion
namespace MusicTagWinApp.Structs
{
  internal partial class ComposerProductStruct: Form
  {
    /// <summary>
    /// Async void, so exceptions thrown after the await are not observed by any caller; the result
    /// is handed on through the four-argument LoginDispatcher overload instead.
    /// </summary>
    private async void LoginDispatcher(RulesProduct frmProgress, ProccesorList[]
      itemInfos, Dictionary<string, object> valueMap, bool canCancelFileReadonly,
      bool needUpdatePictureResolution)
    {
      // The filter object is the only state shared between this method and the background work, so
      // each field must be set before Task.Run starts.
      ParameterInterpreterFilter filter = new ParameterInterpreterFilter();
      filter.m_ExceptionIdentifier = frmProgress;
      filter._MethodIdentifier = itemInfos;
      filter.m_IssuerIdentifier = valueMap;
      filter.messageIdentifier = this;
      filter.m_CollectionIdentifier = canCancelFileReadonly;
      filter.m_AttrIdentifier = needUpdatePictureResolution;
      filter._DescriptorIdentifier = new CancellationTokenSource();
      // The cancel callback is registered before the work starts, so a cancel request from the
      // progress form can reach the filter's token source.
      filter.m_ExceptionIdentifier.CloneContainer(new RulesProduct.ManagerList(filter.CancelEvent));
      // Counters are reset to zero so the summary reflects only this run.
      filter.m_InstanceIdentifier = 0;
      (string, bool) result = default;
      filter._RecordIdentifier = 0;
      filter.ruleIdentifier = 0;
      filter.proccesorIdentifier = 0;
      filter._PrinterIdentifier = null;
      filter.m_ExceptionIdentifier.RateContainer(new RulesProduct.ManagerList(filter.CallEvent));
      Stopwatch stopwatch = new Stopwatch();
      filter._CandidateIdentifier = new AnnotationListStatus();
      stopwatch.Start();
      // InsertEvent runs off the UI thread; the await resumes on the captured context, so
      // RestartContainer and the message-building code run after the work ends.
      await Task.Run(new Action(filter.InsertEvent), filter._DescriptorIdentifier.Token);
      filter.m_ExceptionIdentifier.RestartContainer();
      result.Item2 = false;
      // With, say, three items, the four counters are formatted into the summary template; with
      // one item, only the first matching branch below applies.
      if (filter._MethodIdentifier.Length > 1)
        result.Item1 =
          string.Format(Resources.RevertGlobal() + "\n" + Resources.VisitGlobal(),
            filter.m_InstanceIdentifier, filter._RecordIdentifier,
            filter.ruleIdentifier, filter.proccesorIdentifier) + "\n" +
          filter._CandidateIdentifier.ToString();
      else if (filter.m_InstanceIdentifier > 0) result.Item1 = Resources.RevertGlobal() + "\n" + filter._CandidateIdentifier.ToString();
      else if (filter.ruleIdentifier > 0) result.Item1 = Resources.MoveDecorator() + "\n" + filter._CandidateIdentifier.ToString();
      else
      {
        // Item2 is true only for a single item where neither m_InstanceIdentifier nor
        // ruleIdentifier was raised.
        result.Item1 = filter._CandidateIdentifier.ToString();
        result.Item2 = true;
      }
      GC.Collect();
      stopwatch.Stop();
      // Passes the message and flag on to the overload, which shows the outcome.
      LoginDispatcher(false, true, true, result);
    }
    private sealed partial class ParameterInterpreterFilter
    {
      /// <summary>
      /// For each key in the form's CalcMerchant map, replaces the record's string value with the
      /// output of one of two registries; ismap picks which one.
      /// </summary>
      internal bool ManageEvent(StubResolver first, bool ismap)
      {
        bool nothingConverted = true;
        foreach (string key in messageIdentifier.CalcMerchant.Keys)
        {
          string value = first[key] as string;
          // Null or blank values are left as they are and do not count as converted.
          if (string.IsNullOrWhiteSpace(value)) continue;
          first[key] = ismap
            ? DispatcherMerchant.LoginRegistry().ValidateRegistry(first[key] as string)
            : DispatcherMerchant.ListRegistry().ValidateRegistry(first[key] as string);
          nothingConverted = false;
        }
        // If no key held a usable value, the item is counted in ruleIdentifier and false is
        // returned; for example, a record where every mapped key is empty raises the counter by
        // one.
        if (nothingConverted)
        {
          ruleIdentifier++;
          return false;
        }
        return true;
      }
      /// <summary>
      /// These helpers cast their object argument and forward one call; an argument of the wrong
      /// type throws InvalidCastException.
      /// </summary>
      internal static object NewInvocation(object a)
      {
        return ((FileSystemInfo)a).Name;
      }
      internal static void ReadInvocation(object a, bool createreg)
      {
        RuleResolver.ChangeAlgo((FileInfo)a, createreg);
      }
      internal static void VerifyInvocation(object a)
      {
        ((IDisposable)a).Dispose();
      }
      internal static bool StopInvocation(object a)
      {
        return ((Settings)a).SaveTagsKeepUpdateTime;
      }
      internal static void DisableInvocation(object a, object b, object c)
      {
        ((StubResolver)a)[(string)b] = c;
      }
      internal static object ResolveInvocation(object a, object b)
      {
        return ((StubResolver)a)[(string)b];
      }
    }
    /// <summary>
    /// Pairs a path string with the run's shared filter, so CountEvent can reach both.
    /// </summary>
    private sealed class TemplateAdapterPool
    {
      public string m_DicIdentifier;
      public ParameterInterpreterFilter _RepositoryIdentifier;
    }
    private sealed class IndexerIdentifier
    {
      public ComposerProductStruct.TemplateAdapterPool _ExpressionIdentifier;
      public MusicTag.Annotations.StubResolver _AnnotationIdentifier;
      /// <summary>
      /// Chooses the message text, logs it with the path as a prefix, and adds the current file's
      /// name and the message to the run's status collection.
      /// </summary>
      internal void CountEvent(string key)
      {
        string txt = key ?? Resources.DestroyDecorator();
        // Non-blank text from the record's ResetParams replaces both the key and the default
        // resource text.
        if (!string.IsNullOrWhiteSpace(_AnnotationIdentifier.ResetParams())) txt = _AnnotationIdentifier.ResetParams();
        RuleResolver.GetAlgo(_ExpressionIdentifier.m_DicIdentifier + ": " + txt);
        _ExpressionIdentifier._RepositoryIdentifier._CandidateIdentifier.CheckService(_ExpressionIdentifier._RepositoryIdentifier._PrinterIdentifier.Name);
        _ExpressionIdentifier._RepositoryIdentifier._CandidateIdentifier.CheckService(txt);
      }
    }
    /// <summary>
    /// Holds loop state for one run: m_ModelIdentifier is the current index, m_StateIdentifier
    /// counts successes and _SchemaIdentifier counts failures.
    /// </summary>
    private sealed class ConnectionIdentifier
    {
      public MusicTag.States.AnnotationListStatus _WrapperIdentifier;
      public int m_ModelIdentifier;
      public List<StubResolver> m_ClassIdentifier;
      public RulesProduct m_TagIdentifier;
      public FileInfo _IteratorIdentifier;
      public int m_StateIdentifier;
      public int _SchemaIdentifier;
      public int mockIdentifier;
      public System.Threading.CancellationTokenSource baseIdentifier;
      internal void PrepareEvent()
      {
        // The check means a second cancel request does not call Cancel again.
        if (baseIdentifier.IsCancellationRequested) return;
        baseIdentifier.Cancel();
      }
      internal void MoveEvent()
      {
        // Reports progress only while the index is still inside the list, naming the current file.
        if (m_ModelIdentifier < m_ClassIdentifier.Count)
          m_TagIdentifier.ConnectContainer(Resources.RemoveDecorator() + _IteratorIdentifier?.Name, m_ModelIdentifier, m_ClassIdentifier.Count, m_StateIdentifier, _SchemaIdentifier, mockIdentifier, m_ClassIdentifier.Count);
      }
      /// <summary>
      /// Processes records from the current index to the end, one file at a time, and stops early
      /// on cancellation.
      /// </summary>
      internal void CollectEvent()
      {
        ServerProduct history = new ServerProduct(true);
        while (m_ModelIdentifier < m_ClassIdentifier.Count)
        {
          ValueIdentifier current = new ValueIdentifier();
          current.m_ProcIdentifier = this;
          // Cancellation is checked once per item, so the item in progress always completes; after
          // a break, m_ModelIdentifier points at the first unprocessed record.
          if (baseIdentifier.IsCancellationRequested) break;
          StubResolver source = m_ClassIdentifier[m_ModelIdentifier];
          current.m_ReaderIdentifier = source["filepath"] as string;
          _IteratorIdentifier = new FileInfo(current.m_ReaderIdentifier);
          // Captured before the file is touched, so it can be put back after the write.
          DateTime lastWriteTime = _IteratorIdentifier.LastWriteTime;
          bool restoreWriteTime = false;
          FacadeAdapterPool target = new FacadeAdapterPool();
          target.serviceParams = current;
          target.m_TokenParams = new StubResolver(target.serviceParams.m_ReaderIdentifier);
          try
          {
            Action<string> report = new Action<string>(target.AssetEvent);
            if (target.m_TokenParams.RateIdentifier())
            {
              restoreWriteTime = true;
              target.m_TokenParams.ViewIdentifier();
              target.m_TokenParams.ForgotIdentifier();
              // Copies the edited values from the source record onto the record loaded from disk,
              // then validates the source; a non-null result is an error text.
              ServerProduct.ConcatAdapter(source, target.m_TokenParams);
              string error = ServerProduct.CustomizeAdapter(source);
              bool rejected = false;
              if (error != null)
              {
                report.Invoke(Resources.LogoutGlobal() + ":" + error);
                _SchemaIdentifier++;
                rejected = true;
              }
              else if (source.ReflectParams("allpicturedata", out object pictureData))
              {
                var pictures = pictureData as List<StubResolver.ResolverServiceMock>;
                ComposerProductStruct.CustomizeDispatcher(pictures, true);
                // Any picture flagged by CustomizeDispatcher rejects the whole item, and the
                // file's picture list is left unchanged.
                if (pictures.Exists(c => c.m_ModelParams))
                {
                  report.Invoke(Resources.ResetAdvisor());
                  _SchemaIdentifier++;
                  rejected = true;
                }
                else target.m_TokenParams["allpicturedata"] = pictures;
              }
              // Rejected items are not committed and count as failures.
              if (rejected) restoreWriteTime = false;
              else if (target.m_TokenParams.InterruptParams())
              {
                if (Settings.Default.SaveLrcWhileSaveTags)
                {
                  string lyrics = target.m_TokenParams["lyrics"] as string;
                  if (lyrics != null && !string.IsNullOrWhiteSpace(lyrics))
                    try
                    {
                      var encodingName =
                        Settings.Default.SaveLrcFileDefaultEncoding;
                      File.WriteAllText(RuleResolver.ValidateAlgo(target.serviceParams.m_ReaderIdentifier,
                        target.m_TokenParams), lyrics, System.Text.Encoding.GetEncoding(encodingName));
                    }
                    catch (Exception ex)
                    {
                      // A failed lyrics write is reported, but the item is still counted as a
                      // success below.
                      report.Invoke(Resources.ExcludeDecorator() + ", " + ex.Message);
                    }
                }
                // Only records carrying a history serial are passed on to the shared history
                // object.
                if (source["tags_history_serial"] is string serial) ServerProduct.RunAdapter(serial, history);
                m_StateIdentifier++;
              }
              else
              {
                report.Invoke(null);
                _SchemaIdentifier++;
              }
            }
            else
            {
              report.Invoke(null);
              _SchemaIdentifier++;
            }
          }
          finally
          {
            // The loaded record is disposed even when processing throws, after report has already
            // used it.
            if (target.m_TokenParams != null)
              ((IDisposable)target.m_TokenParams).Dispose();
          }
          // restoreWriteTime is cleared only on rejection, so the timestamp is also restored when
          // the commit returns false, if the setting asks for it.
          if (restoreWriteTime && Settings.Default.SaveTagsKeepUpdateTime)
            try
            {
              _IteratorIdentifier.LastWriteTime = lastWriteTime;
            }
            catch (Exception ex)
            {
              // A failed restore is logged and added to the status collection but does not change
              // either counter.
              RuleResolver.GetAlgo($"{current.m_ReaderIdentifier}: {ex.Message}");
              _WrapperIdentifier.CheckService(_IteratorIdentifier.Name);
              _WrapperIdentifier.CheckService(ex.Message);
            }
          // The index advances after every item, including failures, so progress reflects items
          // attempted.
          m_ModelIdentifier++;
        }
        // The history object is disposed once, after the whole loop, so all items share it.
        history.Dispose();
      }
    }
    /// <summary>
    /// Carries one item's path plus a link back to the loop state.
    /// </summary>
    private sealed class ValueIdentifier
    {
      public string m_ReaderIdentifier;
      public ComposerProductStruct.ConnectionIdentifier m_ProcIdentifier;
    }
    private sealed class FacadeAdapterPool
    {
      public MusicTag.Annotations.StubResolver m_TokenParams;
      public ComposerProductStruct.ValueIdentifier serviceParams;
      /// <summary>
      /// Same message rule as CountEvent, but it reads the per-item record and reports into the
      /// loop's status collection.
      /// </summary>
      internal void AssetEvent(string ident)
      {
        string message = ident ?? Resources.DestroyDecorator();
        if (!string.IsNullOrWhiteSpace(m_TokenParams.ResetParams()))
          message = m_TokenParams.ResetParams();
        RuleResolver.GetAlgo(serviceParams.m_ReaderIdentifier + ": " + message);
        serviceParams.m_ProcIdentifier._WrapperIdentifier.CheckService(serviceParams.m_ProcIdentifier._IteratorIdentifier.Name);
        serviceParams.m_ProcIdentifier._WrapperIdentifier.CheckService(message);
      }
    }
    private sealed class ServerProductStruct
    {
      public ListViewItem _ProductParams;
      internal bool MapEvent(MusicTag.Annotations.StubResolver init)
      {
        // Both operands are typed object, so this compares references: an equal path string stored
        // as a different instance gives false.
        if (init["filepath"] != _ProductParams.Tag) return false;
        return true;
      }
    }
  }
}
// ReSharper restore LocalizableElement
// ReSharper restore AssignNullToNotNullAttribute
// ReSharper restore PossibleNullReferenceException
