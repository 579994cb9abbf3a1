/*
 * Shows a borderless modal progress dialog that callers drive from outside. SearchSystem switches
 * it to a marquee with a text, and AddSystem and its three wrappers switch it to a block bar with
 * a position, size and caption; each update is mirrored to the ProductFieldInstance passed in,
 * through ChangeTag and LogoutTag. A one-second System.Timers.Timer and the first display both
 * raise ProgressEvent on the UI thread, so subscribers get a periodic callback while the dialog is
 * open. The Cancel button raises CancelEvent, disables itself and stops the timer, while
 * PrepareSystem sets the stop flag, clears the taskbar state, stops the timer and closes the form.
 */
using MusicTagWinApp.Instances;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace MusicTagWinApp.Containers
{
    partial class MerchantSystemContainer : Form
    {
        #region Fields
        /// <summary>
        /// Parameterless callback type used by both events and by the four subscribe methods.
        /// </summary>
        public delegate void SchemaRegistryBridge();

        /// <summary>
        /// Handlers for CancelEvent; DisableSystem is the only place that invokes them.
        /// </summary>
        private SchemaRegistryBridge m_InitializerObject;
        /// <summary>
        /// Handlers for ProgressEvent, invoked once by VisitSystem after showing and by RateSystem
        /// on each timer tick.
        /// </summary>
        private SchemaRegistryBridge _StrategyObject;

        /// <summary>
        /// Raises Elapsed on a thread-pool thread every 1000 ms, and AutoReset keeps it repeating
        /// until Stop.
        /// </summary>
        private readonly System.Timers.Timer _FilterObject;
        /// <summary>
        /// Receives the taskbar state and position updates; every use goes through ?. so a null
        /// argument just skips them.
        /// </summary>
        private readonly ProductFieldInstance m_PoolObject;
        /// <summary>
        /// Stop flag set by PrepareSystem and never cleared. It is volatile because the timer
        /// thread reads it in InstantiateSystem while another thread writes it.
        /// </summary>
        private volatile bool prototypeObject;

        private System.ComponentModel.IContainer m_CustomerObject = null;
        private Label m_TaskObject;
        private Label m_ConfigurationObject;
        private ProgressBar m_StructObject;
        private Button m_ServerObject;
        #endregion

        #region Events

        /// <summary>
        /// Raised when the cancel button is clicked
        /// </summary>
        public event SchemaRegistryBridge CancelEvent
        {
            // Adds a handler without a lock: it combines onto a snapshot and retries when
            // CompareExchange shows another thread replaced the field in between, so concurrent
            // subscriptions are not lost.
            add
            {
                SchemaRegistryBridge current, previous;
                current = this.m_InitializerObject;
                do
                {
                    previous = current;
                    SchemaRegistryBridge combined = (SchemaRegistryBridge)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.m_InitializerObject, combined, previous);
                }
                while (current != previous);
            }
            // Same retry loop as add. Removing a handler that is not subscribed leaves the
            // delegate unchanged, so the first exchange succeeds.
            remove
            {
                SchemaRegistryBridge current, previous;
                current = this.m_InitializerObject;
                do
                {
                    previous = current;
                    SchemaRegistryBridge reduced = (SchemaRegistryBridge)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this.m_InitializerObject, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Raised when the form is shown and on every timer tick
        /// </summary>
        public event SchemaRegistryBridge ProgressEvent
        {
            // Same compare-and-swap loop as CancelEvent's add, applied to the ProgressEvent
            // delegate.
            add
            {
                SchemaRegistryBridge current, previous;
                current = this._StrategyObject;
                do
                {
                    previous = current;
                    SchemaRegistryBridge combined = (SchemaRegistryBridge)System.Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this._StrategyObject, combined, previous);
                }
                while (current != previous);
            }
            remove
            {
                SchemaRegistryBridge current, previous;
                current = this._StrategyObject;
                do
                {
                    previous = current;
                    SchemaRegistryBridge reduced = (SchemaRegistryBridge)System.Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref this._StrategyObject, reduced, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>Adds a handler run when Cancel is clicked.</summary>
        public void SortSystem(SchemaRegistryBridge handler) => CancelEvent += handler;

        /// <summary>
        /// Unsubscribes a handler added through SortSystem.
        /// </summary>
        public void CreateSystem(SchemaRegistryBridge handler) => CancelEvent -= handler;

        /// <summary>Adds a handler run when the dialog is shown and on every timer tick.</summary>
        public void CancelSystem(SchemaRegistryBridge handler) => ProgressEvent += handler;

        /// <summary>
        /// Unsubscribes a handler added through CancelSystem.
        /// </summary>
        public void IncludeSystem(SchemaRegistryBridge handler) => ProgressEvent -= handler;

        #endregion


        public MerchantSystemContainer(ProductFieldInstance frm)
        {
            _FilterObject = new System.Timers.Timer(1000)
            {
                AutoReset = true,
            };
            _FilterObject.Elapsed += InstantiateSystem;

            // Must run before the Cancel text is set below, because it creates the button.
            InitializeComponent();

            m_PoolObject = frm;
            m_ServerObject.Text = MusicTagWinApp.Properties.Resources.Cancel;

            // Starting here means ticks can arrive before the dialog is shown; InstantiateSystem's
            // checks run before anything is marshalled.
            _FilterObject.Start();
        }

        #region Operator Actions

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Sets the owner's taskbar state to Normal when the dialog first appears.
            m_PoolObject?.ChangeTag(Win32.Taskbar.TaskbarProgressBarStatus.Normal);
            // Calling Start on a timer that is already running only keeps it enabled.
            _FilterObject.Start();
            // BeginInvoke queues the first ProgressEvent raise to run after OnShown returns, so
            // handlers run once the dialog is visible.
            this.BeginInvoke(new Action(VisitSystem));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        //Cancel
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DisableSystem(object sender, EventArgs e)
        {
            // Handlers run before the button is disabled and the timer stopped. This method does
            // not close the form; closing is left to PrepareSystem.
            m_InitializerObject?.Invoke();

            m_ServerObject.Enabled = false;

            // After Stop, the Enabled check in InstantiateSystem skips a tick that is still being
            // delivered.
            _FilterObject.Stop();
        }

        /// <summary>
        /// Shows this form as a modal dialog
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckSystem()
        {
            // ShowDialog blocks the caller until the form closes, so updates must come from
            // handlers or other threads. The call is skipped on a disposed form.
            if (!this.IsDisposed)
                ShowDialog();
        }

        /// <summary>
        /// <br>処理中断用</br>
        /// Function to stop progress window(Cancel)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PrepareSystem()
        {
            // Set before anything else, so ticks and updates that arrive during the close are
            // ignored.
            this.prototypeObject = true;

            m_PoolObject?.ChangeTag(Win32.Taskbar.TaskbarProgressBarStatus.NoProgress);
            _FilterObject.Stop();
            // Closing a modal dialog ends the ShowDialog call made in CheckSystem.
            if (!this.IsDisposed)
                Close();
        }

        /// <summary>
        /// <br>ProgressBar Style Method</br> 
        /// Sets the progress bar style when it differs
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NewSystem(ProgressBarStyle x)
        {
            // Assigns only on a change, so repeated calls with the same style leave the bar
            // untouched.
            if (m_StructObject.Style != x)
                m_StructObject.Style = x;
        }

        /// <summary>
        /// Shows indeterminate progress with the given text
        /// </summary>
        /// <param name="text">
        /// Text displayed on this form
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SearchSystem(string text)
        {
            // Ignored once PrepareSystem has run or the form is disposed.
            if (!IsDisposed && !prototypeObject)
            {
                // Marquee animates without a position, so Maximum and Value are left as they were.
                NewSystem(ProgressBarStyle.Marquee);
                //Hide label
                m_ConfigurationObject.Hide();
                m_TaskObject.Text = text;

                // Indeterminate matches the marquee on the owner's taskbar.
                m_PoolObject?.ChangeTag(Win32.Taskbar.TaskbarProgressBarStatus.Indeterminate);
            }
        }


        /// <summary>
        /// Shows block progress for an item with its position and a description
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddSystem(string item, int pos, int size_, string type)
        {
            if (!this.IsDisposed && !prototypeObject)
            {
                NewSystem(ProgressBarStyle.Blocks);

                //Show label
                m_ConfigurationObject.Show();
                //Show progress count
                m_StructObject.Maximum = size_;
                // Maximum is set first, so pos can be as large as the new size. pos must lie
                // between Minimum (0 by default) and size_, otherwise ProgressBar throws
                // ArgumentOutOfRangeException. For example, pos 3 with size_ 10 fills 30% of the
                // bar.
                m_StructObject.Value = pos;
                //Setting title
                m_ConfigurationObject.Text = type;
                m_TaskObject.Text = item;

                m_PoolObject?.ChangeTag(Win32.Taskbar.TaskbarProgressBarStatus.Normal);
                // Passes the owner the same pos and size_ as the bar, after setting its state back
                // to Normal.
                m_PoolObject?.LogoutTag(pos, size_);
            }
        }


        #endregion

        #region Restructure

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DestroySystem(string file, int pos, int size)
        {
            // Captions the bar with the raw count: pos 3 and size 10 give "3/10".
            AddSystem(file, pos, size,
                $"{pos}/{size}");
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetupSystem(string file, int pos, int size, int MusicCount, int T, int A)
        {
            // The caption is the ListDic() resource string formatted with MusicCount, T and A as
            // arguments 0, 1 and 2.
            AddSystem(file, pos, size,
               $"{string.Format(MusicTagWinApp.Properties.Resources.ListDic(), MusicCount, T, A)}"
            );
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PushSystem(string file, int pos, int size, int MusicCount, int T, int A, int D)
        {
            // Same as SetupSystem, using the PublishDic() resource with D as a fourth argument.
            AddSystem(file, pos, size,
               $"{string.Format(MusicTagWinApp.Properties.Resources.PublishDic(), MusicCount, T, A, D)}"
            );
        }
        #endregion

        #region RateOfProgress
        //Timer Event
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InstantiateSystem(object sender, EventArgs e)
        {
            // Runs on a timer thread, so the flag and IsDisposed are checked before marshalling.
            if (prototypeObject)
                return;

            if (!this.IsDisposed && _FilterObject.Enabled)
            {
                // Invoke blocks this timer thread until RateSystem finishes on the UI thread.
                // Because AutoReset is on, a slow handler can let later Elapsed calls run on other
                // threads meanwhile.
                this.Invoke(new Action(RateSystem));
            }
        }

        #endregion

        #region Process
        //Before Event
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void VisitSystem()
        {
            // Checked again on the UI thread because PrepareSystem may have run between the
            // BeginInvoke and this call.
            if (this.prototypeObject)
                return;

            if (this.IsDisposed)
                return;

            _StrategyObject?.Invoke();
        }


        //Timer tick on the UI thread
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RateSystem()
        {
            // Rechecked because the flag may change between the timer-thread check and this
            // UI-thread call.
            if (this.prototypeObject)
                return;

            if (this.IsDisposed)
                return;

            _StrategyObject?.Invoke();
        }
        #endregion

        #region ReWrite

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only on explicit disposal, then lets Form release
            // its handle and controls.
            if (disposing && (m_CustomerObject != null))
            {
                m_CustomerObject.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer

        /// <summary>
        /// Builds the two labels, the bar and the button, and wires the button's Click to
        /// DisableSystem. The top label holds the item text, and the lower one holds the caption
        /// that AddSystem shows and SearchSystem hides. The form has no border, no taskbar entry
        /// and a 550 by 130 client area, and it is centred on its parent when shown modally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.m_TaskObject = new Label();
            this.m_ConfigurationObject = new Label();
            this.m_StructObject = new ProgressBar();
            this.m_ServerObject = new Button();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.m_TaskObject.AutoSize = true;
            this.m_TaskObject.Location = new Point(20, 20);
            this.m_TaskObject.Margin = new Padding(0);
            this.m_TaskObject.Name = "lblFileName";
            this.m_TaskObject.Size = new Size(47, 14);
            this.m_TaskObject.TabIndex = 0;
            this.m_TaskObject.Text = "          ";
            // 
            // lblProgress
            // 
            this.m_ConfigurationObject.AutoSize = true;
            this.m_ConfigurationObject.Location = new Point(20, 89);
            this.m_ConfigurationObject.Margin = new Padding(0);
            this.m_ConfigurationObject.Name = "lblProgress";
            this.m_ConfigurationObject.Size = new Size(59, 14);
            this.m_ConfigurationObject.TabIndex = 1;
            this.m_ConfigurationObject.Text = "             ";
            // 
            // progressBar
            // 
            this.m_StructObject.Location = new Point(20, 50);
            this.m_StructObject.MarqueeAnimationSpeed = 30;
            this.m_StructObject.Name = "progressBar";
            this.m_StructObject.Size = new Size(510, 23);
            this.m_StructObject.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.m_ServerObject.Location = new Point(455, 89);
            this.m_ServerObject.Margin = new Padding(0);
            this.m_ServerObject.Name = "btnCancel";
            this.m_ServerObject.Size = new Size(75, 23);
            this.m_ServerObject.TabIndex = 3;
            this.m_ServerObject.Text = "Cancel";
            this.m_ServerObject.UseVisualStyleBackColor = true;
            this.m_ServerObject.Click += new EventHandler(this.DisableSystem);
            // 
            // FormProgress
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(550, 130);
            this.Controls.Add(this.m_ServerObject);
            this.Controls.Add(this.m_StructObject);
            this.Controls.Add(this.m_ConfigurationObject);
            this.Controls.Add(this.m_TaskObject);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FormProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormProgress";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
