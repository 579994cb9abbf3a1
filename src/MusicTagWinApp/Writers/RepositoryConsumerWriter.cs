/*
 * Shows a borderless modal progress dialog that reports work either as an indeterminate marquee or
 * as a value out of a maximum, and mirrors that state onto a taskbar progress object when one is
 * present. Callers subscribe update and cancel callbacks through lock-free add and remove methods.
 * Once the form is shown, the update callbacks run once through the message queue and then on
 * timer ticks, always marshalled to the UI thread. Cancel runs the cancel callbacks and stops the
 * timer, while PrintItem marks the dialog as closing, stops the timer and closes it. The _closing
 * flag turns late progress calls and queued updates into no-ops.
 */
using MusicTagWinApp.Win32.Taskbar;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace MusicTagWinApp.Writers
{
    internal class RepositoryConsumerWriter : Form
    {
        /// <summary>
        /// Signature shared by the cancel and update callbacks; it takes and returns nothing.
        /// </summary>
        public delegate void ImporterPublisherDispatcher();

        /// <summary>
        /// Multicast list of cancel callbacks, changed only through ViewItem and OrderItem; it is
        /// null while empty.
        /// </summary>
        private ImporterPublisherDispatcher _cancelHandler;

        private ImporterPublisherDispatcher _updateHandler;

        private readonly System.Timers.Timer _timer;

        private readonly DatabaseConsumerWriter _taskbar;

        /// <summary>
        /// Volatile so that a write made on the UI thread is seen by Timer_Elapsed, which may run
        /// on another thread.
        /// </summary>
        private volatile bool _closing;

        private System.ComponentModel.IContainer components;

        private Label lblFileName;

        private Label lblProgress;

        private ProgressBar progressBar;

        private Button btnCancel;

        /// <summary>
        /// Adds a cancel callback without a lock. Combine builds a new delegate, and
        /// CompareExchange stores it only if the field still holds the snapshot. If another thread
        /// changed the field first, the newer value comes back, the loop retries against it, and no
        /// subscription is lost.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ViewItem(ImporterPublisherDispatcher def)
        {
            ImporterPublisherDispatcher current = _cancelHandler;
            ImporterPublisherDispatcher previous;
            do
            {
                previous = current;
                ImporterPublisherDispatcher combined = (ImporterPublisherDispatcher)Delegate.Combine(previous, def);
                current = Interlocked.CompareExchange(ref _cancelHandler, combined, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Removes a cancel callback using the same retry loop. Removing a callback that was never
        /// added leaves the list unchanged, and removing the last one leaves the field null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OrderItem(ImporterPublisherDispatcher instance)
        {
            ImporterPublisherDispatcher current = _cancelHandler;
            ImporterPublisherDispatcher previous;
            do
            {
                previous = current;
                ImporterPublisherDispatcher remaining = (ImporterPublisherDispatcher)Delegate.Remove(previous, instance);
                current = Interlocked.CompareExchange(ref _cancelHandler, remaining, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Adds an update callback with the same compare-and-swap retry as ViewItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SortItem(ImporterPublisherDispatcher item)
        {
            ImporterPublisherDispatcher current = _updateHandler;
            ImporterPublisherDispatcher previous;
            do
            {
                previous = current;
                ImporterPublisherDispatcher combined = (ImporterPublisherDispatcher)Delegate.Combine(previous, item);
                current = Interlocked.CompareExchange(ref _updateHandler, combined, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Removes an update callback with the same compare-and-swap retry as OrderItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitItem(ImporterPublisherDispatcher value)
        {
            ImporterPublisherDispatcher current = _updateHandler;
            ImporterPublisherDispatcher previous;
            do
            {
                previous = current;
                ImporterPublisherDispatcher remaining = (ImporterPublisherDispatcher)Delegate.Remove(previous, value);
                current = Interlocked.CompareExchange(ref _updateHandler, remaining, previous);
            }
            while (current != previous);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Timers.Timer GetTimer()
        {
            return _timer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DatabaseConsumerWriter GetTaskbar()
        {
            return _taskbar;
        }

        /// <summary>
        /// BeginInvoke posts the first update to the message queue, so the handlers run after Shown
        /// processing returns rather than inside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs param)
        {
            base.OnShown(param);
            GetTaskbar()?.SetMethod(TaskbarProgressBarStatus.Normal);
            GetTimer().Start();
            this.BeginInvoke((Delegate)new Action(RaiseUpdateOnShown));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosed(EventArgs i)
        {
            base.OnClosed(i);
        }

        /// <summary>
        /// Disables the button so cancel callbacks cannot fire twice, and stops the timer so no
        /// further ticks call the update handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCancel_Click(object instance, EventArgs b)
        {
            _cancelHandler?.Invoke();
            btnCancel.Enabled = false;
            GetTimer().Stop();
        }

        /// <summary>
        /// Blocks the caller until the dialog closes; a disposed form cannot be shown again, so
        /// nothing happens in that case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopItem()
        {
            if (!base.IsDisposed)
            {
                ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrintItem()
        {
            // The flag is set first, so any tick or queued update that arrives during shutdown is
            // ignored.
            _closing = true;
            GetTaskbar()?.SetMethod(TaskbarProgressBarStatus.NoProgress);
            InstantiateProducer(GetTimer());
            // MoveProducer reports IsDisposed, so Close is called only on a live form.
            if (!MoveProducer(this))
            {
                Close();
            }
        }

        /// <summary>
        /// Assigns only on a real change, which avoids resetting a style that is already in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProgressStyle(ProgressBarStyle reference)
        {
            if (progressBar.Style != reference)
            {
                progressBar.Style = reference;
            }
        }

        /// <summary>
        /// Switches to indeterminate mode: the bar shows a marquee, the count label is hidden and
        /// only the item name stays visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MapItem(string res)
        {
            if (_closing || this.IsDisposed)
            {
                return;
            }
            SetProgressStyle(ProgressBarStyle.Marquee);
            lblProgress.Hide();
            lblFileName.Text = res;
            GetTaskbar()?.SetMethod(TaskbarProgressBarStatus.Indeterminate);
        }

        /// <summary>
        /// Switches to determinate mode and shows the count label with the caller's text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CompareItem(string value, int previous_reg, int flags_proc, string token2)
        {
            if (_closing || this.IsDisposed)
            {
                return;
            }
            SetProgressStyle(ProgressBarStyle.Blocks);
            lblProgress.Show();
            // Maximum is set before Value because Value must lie within Minimum..Maximum. Moving
            // from 3 of 10 to 30 of 50 would throw if Value were assigned while Maximum was still
            // 10.
            progressBar.Maximum = flags_proc;
            progressBar.Value = previous_reg;
            lblProgress.Text = token2;
            lblFileName.Text = value;
            DatabaseConsumerWriter taskbar = GetTaskbar();
            if (taskbar != null)
            {
                taskbar.SetMethod(TaskbarProgressBarStatus.Normal);
            }
            DatabaseConsumerWriter databaseConsumerWriter = GetTaskbar();
            if (databaseConsumerWriter == null)
            {
                return;
            }
            // The taskbar is given the same current value and maximum as the bar.
            databaseConsumerWriter.ResetMethod(previous_reg, flags_proc);
        }

        /// <summary>
        /// Builds the label from the two counts, so 3 and 10 give "3/10".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AwakeItem(string value, int remove_CALLERAt, int third)
        {
            CompareItem(value, remove_CALLERAt, third, string.Concat(remove_CALLERAt, "/", third));
        }

        /// <summary>
        /// The label comes from a resource format filled with three further numbers, while the bar
        /// uses the first two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetItem(string asset, int cust_Low, int consumerstart, int config2_size, int t3_offset, int info4start)
        {
            CompareItem(asset, cust_Low, consumerstart, string.Format(Properties.Resources.VisitPrototype(), config2_size, t3_offset, info4start));
        }

        /// <summary>
        /// Same as GetItem, but the resource format takes four numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetupItem(string item, int length_visitor, int position_rule, int no__cust2, int config3_low, int no_selection4, int config5)
        {
            CompareItem(item, length_visitor, position_rule, string.Format(Properties.Resources.ValidatePrototype(), no__cust2, config3_low, no_selection4, config5));
        }

        /// <summary>
        /// Ticks are dropped once closing has begun or the form is gone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Timer_Elapsed(object value, EventArgs ord)
        {
            if (_closing || this.IsDisposed)
            {
                return;
            }
            // A tick already in flight when Stop was called still arrives here, and the Enabled
            // check discards it.
            if (!GetTimer().Enabled)
            {
                return;
            }
            // Invoke runs the update on the UI thread and waits for it to finish, so this tick
            // handler cannot run ahead of the UI.
            this.Invoke((Delegate)new Action(RaiseUpdateOnTick));
        }

        /// <summary>
        /// The components container is disposed only on an explicit dispose, not during
        /// finalization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool countfirst)
        {
            if (countfirst && components != null)
            {
                components.Dispose();
            }
            base.Dispose(countfirst);
        }

        /// <summary>
        /// Builds the layout: a file-name label at the top, a 510-pixel bar, and a count label and
        /// Cancel button below it. The form is borderless, centred on its parent, kept out of the
        /// taskbar and scaled by DPI from a 96-dpi design. The labels start out as blank
        /// placeholder text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            lblFileName = new Label();
            lblProgress = new Label();
            progressBar = new ProgressBar();
            btnCancel = new Button();
            SuspendLayout();
            lblFileName.AutoSize = true;
            lblFileName.Location = new System.Drawing.Point(20, 20);
            PublishProducer(lblFileName, new Padding(0));
            lblFileName.Name = "lblFileName";
            lblFileName.Size = new System.Drawing.Size(47, 14);
            lblFileName.TabIndex = 0;
            lblFileName.Text = "          ";
            ReflectProducer(lblProgress, true);
            lblProgress.Location = new System.Drawing.Point(20, 89);
            lblProgress.Margin = new Padding(0);
            lblProgress.Name = "lblProgress";
            lblProgress.Size = new System.Drawing.Size(59, 14);
            InvokeProducer(lblProgress, 1);
            RegisterProducer(lblProgress, "             ");
            progressBar.Location = new System.Drawing.Point(20, 50);
            progressBar.MarqueeAnimationSpeed = 30;
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(510, 23);
            progressBar.TabIndex = 2;
            btnCancel.Location = new System.Drawing.Point(455, 89);
            btnCancel.Margin = new Padding(0);
            ConnectProducer(btnCancel, "btnCancel");
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(550, 130);
            Controls.Add(btnCancel);
            Controls.Add(progressBar);
            Controls.Add(lblProgress);
            ((Control.ControlCollection)DestroyProducer(this)).Add(lblFileName);
            Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            PrepareProducer(this, "FormProgress");
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            RegisterProducer(this, "FormProgress");
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The check is repeated here because the posted call can run after PrintItem has already
        /// started closing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseUpdateOnShown()
        {
            if (_closing || this.IsDisposed)
            {
                return;
            }
            _updateHandler?.Invoke();
        }

        /// <summary>
        /// Runs on the UI thread through Timer_Elapsed, with the same closing guard as
        /// RaiseUpdateOnShown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseUpdateOnTick()
        {
            if (_closing || this.IsDisposed)
            {
                return;
            }
            _updateHandler?.Invoke();
        }

        /// <summary>
        /// Returns a constant true; CallProducer below returns a constant false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool SetupProducer()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CallProducer()
        {
            return false;
        }

        /// <summary>
        /// The helpers from here on take object and cast it to the concrete type, so an argument of
        /// the wrong type throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InstantiateProducer(object a)
        {
            ((System.Timers.Timer)a).Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveProducer(object a)
        {
            return ((Control)a).IsDisposed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PublishProducer(object a, Padding b)
        {
            ((Control)a).Margin = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReflectProducer(object a, bool b)
        {
            ((Control)a).AutoSize = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeProducer(object a, int b)
        {
            ((Control)a).TabIndex = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterProducer(object a, object b)
        {
            ((Control)a).Text = (string)b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConnectProducer(object a, object b)
        {
            ((Control)a).Name = (string)b;
        }

        /// <summary>
        /// Returns the control's child collection as object, and the caller casts it back before
        /// adding to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DestroyProducer(object a)
        {
            return ((Control)a).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PrepareProducer(object a, object b)
        {
            ((Control)a).Name = (string)b;
        }
    }
}
