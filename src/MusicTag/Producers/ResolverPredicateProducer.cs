/*
 * A borderless progress dialog that shows a file name, a progress bar and a counter, passes its
 * state to a taskbar progress object, and lets callers subscribe to cancel and tick callbacks. A
 * one-second timer raises tick on the UI thread until cancel or close. RevertProduct shows the
 * dialog modally and RegisterSetter closes it. After RegisterSetter, the closing flag silences
 * every later update or tick.
 */
using MusicTag.Watchers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Win32;
using System;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

namespace MusicTag.Producers
{
  internal class ResolverPredicateProducer : Form
  {
    public delegate void PropertyTemplateConnector();
    /// <summary>
    /// Handlers run when the user presses Cancel; DestroySetter adds them and ConnectSetter removes
    /// them.
    /// </summary>
    private PropertyTemplateConnector cancelRequested;
    /// <summary>
    /// Handlers run on the UI thread once right after the dialog is shown, then on each timer
    /// interval; ComputeSetter adds them and CloneSetter removes them.
    /// </summary>
    private PropertyTemplateConnector tick;
    private readonly ConsumerOrderWatcher taskbarProgress;
    /// <summary>
    /// Volatile because the timer thread reads it while the UI thread sets it in RegisterSetter.
    /// </summary>
    private volatile bool closing;

    /// <summary>
    /// The interval is 1000 ms. Elapsed fires on a thread-pool thread, so ticks are marshalled back
    /// with Invoke.
    /// </summary>
    private readonly System.Timers.Timer refreshTimer = new System.Timers.Timer(1000);
    private System.ComponentModel.IContainer components;
    private Label lblFileName;
    private Label lblProgress;
    private ProgressBar progressBar;
    private Button btnCancel;

    /// <summary>
    /// Adds a handler without a lock: the combined delegate is stored only if the field still holds
    /// the value it was built from; otherwise the loop retries with the newer value.
    /// </summary>
    public void DestroySetter(PropertyTemplateConnector handler)
    {
      PropertyTemplateConnector expected;
      PropertyTemplateConnector current = this.cancelRequested;
      do
      {
        expected = current;
        PropertyTemplateConnector combined = (PropertyTemplateConnector)Delegate.Combine((Delegate) expected, (Delegate) handler);
        current = Interlocked.CompareExchange<ResolverPredicateProducer.PropertyTemplateConnector>(ref this.cancelRequested, combined, expected);
      }
      while (current != expected);
    }

    /// <summary>
    /// Same retry loop as DestroySetter, but it removes the handler; removing one that was never
    /// added leaves the list unchanged.
    /// </summary>
    public void ConnectSetter(PropertyTemplateConnector handler)
    {
      PropertyTemplateConnector expected;
      PropertyTemplateConnector current = this.cancelRequested;
      do
      {
        expected = current;
        PropertyTemplateConnector removed = (PropertyTemplateConnector)Delegate.Remove((Delegate) expected, (Delegate) handler);
        current = Interlocked.CompareExchange<ResolverPredicateProducer.PropertyTemplateConnector>(ref this.cancelRequested, removed, expected);
      }
      while (current != expected);
    }

    /// <summary>
    /// Same add loop as DestroySetter, applied to the tick handlers.
    /// </summary>
    public void ComputeSetter(PropertyTemplateConnector handler)
    {
      PropertyTemplateConnector expected;
      PropertyTemplateConnector current = this.tick;
      do
      {
        expected = current;
        PropertyTemplateConnector combined = (PropertyTemplateConnector)Delegate.Combine((Delegate) expected, (Delegate) handler);
        current = Interlocked.CompareExchange<ResolverPredicateProducer.PropertyTemplateConnector>(ref this.tick, combined, expected);
      }
      while (current != expected);
    }

    /// <summary>
    /// Same remove loop as ConnectSetter, applied to the tick handlers.
    /// </summary>
    public void CloneSetter(PropertyTemplateConnector handler)
    {
      PropertyTemplateConnector expected;
      PropertyTemplateConnector current = this.tick;
      do
      {
        expected = current;
        PropertyTemplateConnector removed = (PropertyTemplateConnector)Delegate.Remove((Delegate) expected, (Delegate) handler);
        current = Interlocked.CompareExchange<ResolverPredicateProducer.PropertyTemplateConnector>(ref this.tick, removed, expected);
      }
      while (current != expected);
    }

    private System.Timers.Timer RefreshTimer
    {
      get { return this.refreshTimer; }
    }

    private ConsumerOrderWatcher TaskbarProgress
    {
      get { return this.taskbarProgress; }
    }

    public ResolverPredicateProducer(ConsumerOrderWatcher taskbarProgress)
    {
      this.InitializeComponent();
      this.taskbarProgress = taskbarProgress;
      this.btnCancel.Text = Resources.Cancel;
      this.RefreshTimer.AutoReset = true;
      this.RefreshTimer.Elapsed += new ElapsedEventHandler(this.RefreshTimer_Elapsed);
      this.RefreshTimer.Start();
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      this.TaskbarProgress?.CalculateCustomer(Taskbar.TaskbarProgressBarStatus.Normal);
      this.RefreshTimer.Start();
      // The first tick is queued with BeginInvoke so it runs after the Shown handling returns,
      // instead of waiting a full second for the timer.
      this.BeginInvoke((Delegate) new Action(this.RaiseFirstTick));
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      this.cancelRequested?.Invoke();
      // Disabling the button blocks a second cancel, and stopping the timer ends further ticks.
      this.btnCancel.Enabled = false;
      this.RefreshTimer.Stop();
    }

    public void RevertProduct()
    {
      if (this.IsDisposed)
        return;
      // Blocks the caller until the dialog closes; does nothing once the form is disposed.
      this.ShowDialog();
    }

    public void RegisterSetter()
    {
      // Set first so that any tick or progress call already queued on the UI thread returns
      // without touching the form.
      this.closing = true;
      this.TaskbarProgress?.CalculateCustomer(Taskbar.TaskbarProgressBarStatus.NoProgress);
      this.RefreshTimer.Stop();
      if (this.IsDisposed)
        return;
      this.Close();
    }

    private void SetProgressStyle(ProgressBarStyle value)
    {
      if (this.progressBar.Style == value)
        return;
      this.progressBar.Style = value;
    }

    public void InterruptSetter(string message)
    {
      // Ignored after RegisterSetter or disposal, so late updates never reach closed controls.
      if (this.closing || this.IsDisposed)
        return;
      this.SetProgressStyle(ProgressBarStyle.Marquee);
      this.lblProgress.Hide();
      this.lblFileName.Text = message;
      this.TaskbarProgress?.CalculateCustomer(Taskbar.TaskbarProgressBarStatus.Indeterminate);
    }

    public void SelectSetter(string text, int value, int maximum, string progressText)
    {
      if (this.closing || this.IsDisposed)
        return;
      this.SetProgressStyle(ProgressBarStyle.Blocks);
      this.lblProgress.Show();
      // Maximum is set before Value. With an old maximum of 10, setting Value to 15 first would
      // throw ArgumentOutOfRangeException before the new maximum of 20 arrived.
      this.progressBar.Maximum = maximum;
      this.progressBar.Value = value;
      this.lblProgress.Text = progressText;
      this.lblFileName.Text = text;
      this.TaskbarProgress?.CalculateCustomer(Taskbar.TaskbarProgressBarStatus.Normal);
      this.TaskbarProgress?.CustomizeCustomer(value, maximum);
    }

    public void FlushSetter(string text, int value, int maximum)
    {
      // The counter text is value over maximum; for example, 3 and 10 give "3/10".
      this.SelectSetter(text, value, maximum, string.Format("{0}/{1}", (object) value, (object) maximum));
    }

    public void GetSetter(string text, int value, int maximum, int arg1, int arg2, int arg3)
    {
      // The format string comes from resources and takes three extra numbers; InstantiateSetter
      // does the same with four.
      this.SelectSetter(text, value, maximum, string.Format(Resources.StopAdvisor(), (object) arg1, (object) arg2, (object) arg3));
    }

    public void InstantiateSetter(string text, int value, int maximum, int arg1, int arg2, int arg3, int arg4)
    {
      this.SelectSetter(text, value, maximum, string.Format(Resources.WriteAdvisor(), (object) arg1, (object) arg2, (object) arg3, (object) arg4));
    }

    private void RefreshTimer_Elapsed(object sender, EventArgs e)
    {
      // Enabled is checked so that once cancel or close has stopped the timer, an Elapsed already
      // in flight raises nothing.
      if (this.closing || this.IsDisposed || !this.RefreshTimer.Enabled)
        return;
      // Invoke blocks this thread-pool thread until RaiseTick has run on the UI thread.
      this.Invoke((Delegate) new Action(this.RaiseTick));
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: a borderless 550×130 form, hidden from the taskbar and centred on its
    /// parent. The Cancel text set here is replaced from resources in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblFileName = new Label();
      this.lblProgress = new Label();
      this.progressBar = new ProgressBar();
      this.btnCancel = new Button();
      this.SuspendLayout();
      this.lblFileName.AutoSize = true;
      this.lblFileName.Location = new System.Drawing.Point(20, 20);
      this.lblFileName.Margin = new Padding(0);
      this.lblFileName.Name = "lblFileName";
      this.lblFileName.Size = new System.Drawing.Size(47, 14);
      this.lblFileName.TabIndex = 0;
      this.lblFileName.Text = "          ";
      this.lblProgress.AutoSize = true;
      this.lblProgress.Location = new System.Drawing.Point(20, 89);
      this.lblProgress.Margin = new Padding(0);
      this.lblProgress.Name = "lblProgress";
      this.lblProgress.Size = new System.Drawing.Size(59, 14);
      this.lblProgress.TabIndex = 1;
      this.lblProgress.Text = "             ";
      this.progressBar.Location = new System.Drawing.Point(20, 50);
      this.progressBar.MarqueeAnimationSpeed = 30;
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(510, 23);
      this.progressBar.TabIndex = 2;
      this.btnCancel.Location = new System.Drawing.Point(455, 89);
      this.btnCancel.Margin = new Padding(0);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(550, 130);
      this.Controls.Add((Control) this.btnCancel);
      this.Controls.Add((Control) this.progressBar);
      this.Controls.Add((Control) this.lblProgress);
      this.Controls.Add((Control) this.lblFileName);
      this.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte) 0);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "FormProgress";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "FormProgress";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void RaiseFirstTick()
    {
      // Checked again on the UI thread because closing may have begun after this call was queued.
      if (this.closing || this.IsDisposed)
        return;
      this.tick?.Invoke();
    }

    private void RaiseTick()
    {
      // Same re-check as RaiseFirstTick, since the timer thread's check may be stale by the time
      // this runs.
      if (this.closing || this.IsDisposed)
        return;
      this.tick?.Invoke();
    }
  }
}
