/*
 * A borderless modal progress dialog that shows a file name, a progress bar and an optional
 * caption, and mirrors its state to a taskbar progress object when one is given. Callers subscribe
 * cancel and update callbacks, show the form with ViewSchema, push progress through GetMapping or
 * the ComputeMapping family, and end it with PrintSchema. A one-second timer and the first shown
 * event run the update callbacks on the UI thread until the volatile finished flag is set or the
 * form is disposed. The Cancel button runs the cancel callbacks and stops the timer.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using MusicTag.Containers;
using MusicTagWinApp.Win32;
using MusicTagWinApp.Properties;

namespace MusicTag.Producers
{
    internal class DicModelProducer : Form
    {
        public delegate void ClientValueClass();
        /// <summary>
        /// Callbacks run by the Cancel button; DefineMapping adds to them and RateMapping removes
        /// from them.
        /// </summary>
        private ClientValueClass cancelHandler;

        /// <summary>
        /// Callbacks run once after the form is shown and again on each timer tick; ExcludeMapping
        /// adds to them and ConcatMapping removes from them.
        /// </summary>
        private ClientValueClass updateHandler;

        /// <summary>
        /// The interval is in milliseconds, so ticks come about once per second; Elapsed is raised
        /// on a thread-pool thread, not the UI thread.
        /// </summary>
        private readonly System.Timers.Timer updateTimer = new System.Timers.Timer(1000.0);

        private readonly FilterQueue taskbarProgress;

        /// <summary>
        /// Volatile so that the timer thread sees the flag as soon as PrintSchema sets it.
        /// </summary>
        private volatile bool finished;

        private System.ComponentModel.IContainer components;

        private Label lblFileName;

        private Label lblProgress;

        private ProgressBar progressBar;

        private Button btnCancel;

        public void DefineMapping(ClientValueClass handler)
        {
            // Lock-free add: if another thread replaced the field between the read and the
            // CompareExchange, the returned value differs from previous, and the loop retries with
            // that newer list.
            ClientValueClass current = this.cancelHandler;
            ClientValueClass previous;
            do
            {
                previous = current;
                ClientValueClass value = (ClientValueClass)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref this.cancelHandler, value, previous);
            }
            while (current != previous);
        }

        public void RateMapping(ClientValueClass handler)
        {
            ClientValueClass current = this.cancelHandler;
            ClientValueClass previous;
            do
            {
                previous = current;
                ClientValueClass value = (ClientValueClass)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref this.cancelHandler, value, previous);
            }
            while (current != previous);
        }

        public void ExcludeMapping(ClientValueClass handler)
        {
            ClientValueClass current = this.updateHandler;
            ClientValueClass previous;
            do
            {
                previous = current;
                ClientValueClass value = (ClientValueClass)Delegate.Combine(previous, handler);
                current = Interlocked.CompareExchange(ref this.updateHandler, value, previous);
            }
            while (current != previous);
        }

        public void ConcatMapping(ClientValueClass handler)
        {
            ClientValueClass current = this.updateHandler;
            ClientValueClass previous;
            do
            {
                previous = current;
                ClientValueClass value = (ClientValueClass)Delegate.Remove(previous, handler);
                current = Interlocked.CompareExchange(ref this.updateHandler, value, previous);
            }
            while (current != previous);
        }

        private System.Timers.Timer GetTimer()
        {
            return updateTimer;
        }

        private FilterQueue GetTaskbar()
        {
            return taskbarProgress;
        }

        /// <summary>
        /// The taskbar argument may be null; every use goes through ?., so in that case only the
        /// form shows progress.
        /// </summary>
        public DicModelProducer(FilterQueue taskbar)
        {
            InitializeComponent();
            taskbarProgress = taskbar;
            btnCancel.Text = Resources.Cancel;
            GetTimer().AutoReset = true;
            GetTimer().Elapsed += Timer_Elapsed;
            GetTimer().Start();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            GetTaskbar()?.SearchParameter(Taskbar.TaskbarProgressBarStatus.Normal);
            GetTimer().Start();
            // Queued rather than called directly so the first update runs after the shown
            // processing completes, without waiting a full second for the first tick.
            BeginInvoke(new Action(OnShownUpdate));
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            cancelHandler?.Invoke();
            // Disabling the button stops later clicks from running the cancel callbacks again, and
            // stopping the timer ends further update calls.
            btnCancel.Enabled = false;
            GetTimer().Stop();
        }

        public void ViewSchema()
        {
            if (!IsDisposed)
            {
                // Blocks the caller until the form is closed, for example by PrintSchema.
                ShowDialog();
            }
        }

        public void PrintSchema()
        {
            // Set before closing so that a timer tick or a progress call racing with the close
            // sees the flag and does nothing.
            finished = true;
            GetTaskbar()?.SearchParameter(Taskbar.TaskbarProgressBarStatus.NoProgress);
            GetTimer().Stop();
            if (!IsDisposed)
            {
                Close();
            }
        }

        private void SetProgressStyle(ProgressBarStyle style)
        {
            // Assigns only when the style changes, so repeated progress calls leave the bar's
            // current style untouched.
            if (progressBar.Style != style)
            {
                progressBar.Style = style;
            }
        }

        public void GetMapping(string fileName)
        {
            if (!finished && !IsDisposed)
            {
                // Used when the total is unknown: the bar switches to marquee and the count
                // caption is hidden.
                SetProgressStyle(ProgressBarStyle.Marquee);
                lblProgress.Hide();
                lblFileName.Text = fileName;
                GetTaskbar()?.SearchParameter(Taskbar.TaskbarProgressBarStatus.Indeterminate);
            }
        }

        public void ComputeMapping(string fileName, int value, int maximum, string progressText)
        {
            if (!finished && !IsDisposed)
            {
                SetProgressStyle(ProgressBarStyle.Blocks);
                lblProgress.Show();
                // Maximum is set before Value because ProgressBar rejects a Value above its
                // current Maximum; with the old maximum at 5, setting value 8 of 10 in the other
                // order would throw.
                progressBar.Maximum = maximum;
                progressBar.Value = value;
                lblProgress.Text = progressText;
                lblFileName.Text = fileName;
                GetTaskbar()?.SearchParameter(Taskbar.TaskbarProgressBarStatus.Normal);
                GetTaskbar()?.CalcParameter(value, maximum);
            }
        }

        public void DestroyMapping(string fileName, int value, int maximum)
        {
            // For value 3 and maximum 10, the caption becomes "3/10".
            ComputeMapping(fileName, value, maximum, string.Concat(value, "/", maximum));
        }

        public void SortMapping(string fileName, int value, int maximum, int arg0, int arg1, int arg2)
        {
            ComputeMapping(fileName, value, maximum, string.Format(Resources.MoveConnection(), arg0, arg1, arg2));
        }

        public void CollectMapping(string fileName, int value, int maximum, int arg0, int arg1, int arg2, int arg3)
        {
            ComputeMapping(fileName, value, maximum, string.Format(Resources.CalculateConnection(), arg0, arg1, arg2, arg3));
        }

        private void Timer_Elapsed(object sender, EventArgs e)
        {
            // The Enabled check drops ticks that were already under way when Cancel or PrintSchema
            // stopped the timer.
            if (!finished && !IsDisposed && GetTimer().Enabled)
            {
                // Invoke marshals to the UI thread and waits there, because the controls and the
                // update callbacks must run on that thread.
                Invoke(new Action(OnTimerUpdate));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblFileName = new Label();
            lblProgress = new Label();
            progressBar = new ProgressBar();
            btnCancel = new Button();
            SuspendLayout();
            lblFileName.AutoSize = true;
            lblFileName.Location = new Point(20, 20);
            lblFileName.Margin = new Padding(0);
            lblFileName.Name = "lblFileName";
            lblFileName.Size = new Size(47, 14);
            lblFileName.TabIndex = 0;
            lblFileName.Text = "          ";
            lblProgress.AutoSize = true;
            lblProgress.Location = new Point(20, 89);
            lblProgress.Margin = new Padding(0);
            lblProgress.Name = "lblProgress";
            lblProgress.Size = new Size(59, 14);
            lblProgress.TabIndex = 1;
            lblProgress.Text = "             ";
            progressBar.Location = new Point(20, 50);
            progressBar.MarqueeAnimationSpeed = 30;
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(510, 23);
            progressBar.TabIndex = 2;
            btnCancel.Location = new Point(455, 89);
            btnCancel.Margin = new Padding(0);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            AutoScaleDimensions = new SizeF(7f, 14f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(550, 130);
            Controls.Add(btnCancel);
            Controls.Add(progressBar);
            Controls.Add(lblProgress);
            Controls.Add(lblFileName);
            Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormProgress";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "FormProgress";
            ResumeLayout(false);
            PerformLayout();
        }

        private void OnShownUpdate()
        {
            if (!finished && !IsDisposed)
            {
                updateHandler?.Invoke();
            }
        }

        private void OnTimerUpdate()
        {
            if (!finished && !IsDisposed)
            {
                updateHandler?.Invoke();
            }
        }
    }

}
