/*
 * A borderless progress dialog with a file label, a progress bar that switches between marquee and
 * block mode, a detail label and a Cancel button. When a taskbar progress helper is present, the
 * dialog mirrors its state onto it. Callers subscribe two delegate lists. One runs when Cancel is
 * clicked; the other runs once after the form is shown and again through InstantiateContainer
 * while the timer is enabled. Status arrives through RunContainer for indeterminate work, and
 * through LoginContainer or its three formatting wrappers for counted work. RestartContainer
 * raises a volatile flag that makes later updates and callbacks return early, then stops the timer
 * and closes the form.
 */
using System;
using System.Windows.Forms;
using BlocksSoft = MusicTagWinApp.Filters;
using MultisSoft = System.Windows.Forms;
using ThreadsSoft2 = System.Timers;
using TasksSoft = MusicTagWinApp.Win32.Taskbar;
using ArgsSoft = System.ComponentModel;
using LabelsSoft4 = System.Windows.Forms.Label;
using NavigatorSoft = System.Windows.Forms.ProgressBar;
using MethodsSoft = System.EventArgs;
using ThreadsSoft5 = System.Threading.Interlocked;

namespace MusicTag.Descriptors
{
    partial class RulesProduct : MultisSoft.Form
    {
        public delegate void ManagerList();

        /// <summary>
        /// Callbacks run by the Cancel button handler; changed only through CloneContainer and
        /// InvokeContainer.
        /// </summary>
        private ManagerList mapperProduct;
        /// <summary>
        /// Callbacks run after the form is shown and from StartContainer; changed only through
        /// RateContainer and ViewContainer.
        /// </summary>
        private ManagerList m_GetterProduct;
        private readonly ThreadsSoft2.Timer parameterProduct;
        private readonly BlocksSoft.CreatorProduct m_SingletonProduct;
        /// <summary>
        /// Set by RestartContainer and never cleared; volatile so that reads from other threads see
        /// that write.
        /// </summary>
        private volatile bool _InterceptorProduct = false;
        private ArgsSoft.IContainer customerProduct = null;
        private LabelsSoft4 m_CodeProduct;
        private LabelsSoft4 m_DefinitionProduct;
        private NavigatorSoft m_ClientProduct;
        private System.Windows.Forms.Button _SerializerProduct;

        /// <summary>
        /// Lock-free add: it reads the list, builds the combined delegate, and swaps it in only if
        /// the field still holds what was read. If another thread changed the field in between, it
        /// retries with the new value, so concurrent adds and removes are never lost.
        /// </summary>
        public void CloneContainer(ManagerList def)
        {
            ManagerList val1 = mapperProduct;
            ManagerList local1;
            do
            {
                local1 = val1;
                ManagerList combination = (ManagerList)Delegate.Combine(local1, def);
                val1 = ThreadsSoft5.CompareExchange(ref mapperProduct, combination, local1);
            }
            while (val1 != local1);
        }

        /// <summary>
        /// Same compare-and-swap retry as CloneContainer, but removing; removing a delegate that is
        /// not in the list leaves the list unchanged.
        /// </summary>
        public void InvokeContainer(ManagerList spec)
        {
            ManagerList t3 = mapperProduct;
            ManagerList t1;
            do
            {
                t1 = t3;
                ManagerList combination = (ManagerList)Delegate.Remove(t1, spec);
                t3 = ThreadsSoft5.CompareExchange(ref mapperProduct, combination, t1);
            }
            while (t3 != t1);
        }

        /// <summary>
        /// Compare-and-swap add to the shown/timer callback list, retried until no other thread
        /// raced the write.
        /// </summary>
        public void RateContainer(ManagerList instance)
        {
            ManagerList reference = m_GetterProduct;
            ManagerList comparand;
            do
            {
                comparand = reference;
                ManagerList combination = (ManagerList)Delegate.Combine(comparand, instance);
                reference = ThreadsSoft5.CompareExchange(ref m_GetterProduct, combination, comparand);
            }
            while (reference != comparand);
        }

        /// <summary>
        /// Compare-and-swap removal from the shown/timer callback list; AwakePage performs the
        /// Delegate.Remove.
        /// </summary>
        public void ViewContainer(ManagerList first)
        {
            ManagerList usage = m_GetterProduct;
            ManagerList item;
            do
            {
                item = usage;
                ManagerList combination = (ManagerList)AwakePage(item, first);
                usage = ThreadsSoft5.CompareExchange(ref m_GetterProduct, combination, item);
            }
            while (usage != item);
        }

        private ThreadsSoft2.Timer CalcContainer()
        {
            return parameterProduct;
        }

        private BlocksSoft.CreatorProduct WriteContainer()
        {
            return m_SingletonProduct;
        }

        /// <summary>
        /// Sets the taskbar to normal progress and starts the timer. It then queues VerifyContainer
        /// with BeginInvoke, so the first callback runs on the UI thread after this handler returns
        /// rather than inside it.
        /// </summary>
        protected override void OnShown(MethodsSoft init)
        {
            base.OnShown(init);
            if (WriteContainer() != null)
                WriteContainer().PrintAdapter(TasksSoft.TaskbarProgressBarStatus.Normal);
            CalcContainer().Start();
            RunPage(this, (Action)VerifyContainer);
        }

        protected override void OnClosed(MethodsSoft var1)
        {
            base.OnClosed(var1);
        }

        /// <summary>
        /// Cancel click handler: it fires the cancel callbacks, then disables the button so a
        /// second click cannot fire them again, and stops the timer.
        /// </summary>
        private void ResetContainer(object task, MethodsSoft ivk)
        {
            var instance = mapperProduct;
            if (instance != null)
                instance();
            this._SerializerProduct.Enabled = false;
            CalcContainer().Stop();
        }

        /// <summary>
        /// Shows the form modally unless it has already been disposed.
        /// </summary>
        public void ValidateContainer()
        {
            if (this.IsDisposed)
                return;
            this.ShowDialog();
        }

        /// <summary>
        /// The flag is raised before anything else so that any update or timer callback already in
        /// flight returns early instead of touching a closing form.
        /// </summary>
        public void RestartContainer()
        {
            _InterceptorProduct = true;
            WriteContainer()?.PrintAdapter(TasksSoft.TaskbarProgressBarStatus.NoProgress);
            CalcContainer().Stop();
            if (this.IsDisposed)
                return;
            this.Close();
        }

        /// <summary>
        /// Assigns the style only when it differs from the current one.
        /// </summary>
        private void ListContainer(MultisSoft.ProgressBarStyle reference)
        {
            if (m_ClientProduct.Style == reference)
                return;
            m_ClientProduct.Style = reference;
        }

        /// <summary>
        /// Switches to marquee mode for work with no known total, hiding the detail label since
        /// there are no counts to show.
        /// </summary>
        public void RunContainer(string instance)
        {
            if (_InterceptorProduct || this.IsDisposed)
                return;
            ListContainer(MultisSoft.ProgressBarStyle.Marquee);
            m_DefinitionProduct.Hide();
            QueryPage(m_CodeProduct, instance);
            if (WriteContainer() == null)
                return;
            WriteContainer().PrintAdapter(TasksSoft.TaskbarProgressBarStatus.Indeterminate);
        }

        /// <summary>
        /// Counted progress: key goes to the file label, attrLow of column_util fills the bar, and
        /// attr2 is the detail text. For example, key "a.mp3" with 150 and 200 gives a bar three
        /// quarters full. The same two numbers are passed to the taskbar helper.
        /// </summary>
        public void LoginContainer(string key, int attrLow, int column_util, string attr2)
        {
            if (_InterceptorProduct || this.IsDisposed)
                return;
            ListContainer(MultisSoft.ProgressBarStyle.Blocks);
            m_DefinitionProduct.Show();
            // Maximum is set before Value because ProgressBar rejects a value above the current
            // maximum; with the default maximum of 100, setting 150 first would throw.
            m_ClientProduct.Maximum = column_util;
            InstantiatePage(m_ClientProduct, attrLow);
            m_DefinitionProduct.Text = attr2;
            m_CodeProduct.Text = key;
            WriteContainer()?.PrintAdapter(TasksSoft.TaskbarProgressBarStatus.Normal);
            BlocksSoft.CreatorProduct local = WriteContainer();
            if (local == null)
                return;
            local.ForgotAdapter(attrLow, column_util);
        }

        /// <summary>
        /// Detail text is the two numbers joined by a slash; 3 and 10 give "3/10".
        /// </summary>
        public void ChangeContainer(string item, int length_ord, int dir)
        {
            LoginContainer(item, length_ord, dir, (string)FlushPage(length_ord, "/", dir));
        }

        /// <summary>
        /// Detail text comes from a resource format string filled with the last three arguments.
        /// </summary>
        public void ConcatContainer(string init, int cust, int size_temp, int vis2counter, int init3_count, int vis4)
        {
            LoginContainer(init, cust, size_temp, string.Format((string)FillPage(), vis2counter, init3_count, vis4));
        }

        /// <summary>
        /// Like ConcatContainer, but fills a different resource format string with four values.
        /// </summary>
        public void ConnectContainer(string first, int end_map, int length_temp, int offset_instance2, int result3Low, int insertCUST4At, int length_task5)
        {
            LoginContainer(first, end_map, length_temp, string.Format(MusicTagWinApp.Properties.Resources.VisitGlobal(), offset_instance2, result3Low, insertCUST4At, length_task5));
        }

        /// <summary>
        /// Returns early once closing has begun, after disposal, or while the timer is stopped;
        /// otherwise it runs StartContainer on the UI thread.
        /// </summary>
        private void InstantiateContainer(object last, MethodsSoft pred)
        {
            if (_InterceptorProduct)
                return;
            if (this.IsDisposed || !CalcContainer().Enabled)
                return;
            // Invoke blocks the calling thread until StartContainer has finished on the UI thread.
            this.Invoke((Delegate)(Action)StartContainer);
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool isfirst)
        {
            if (isfirst && customerProduct != null)
            {
                WritePage(customerProduct);
            }
            base.Dispose(isfirst);
        }

        /// <summary>
        /// Builds the layout. The file label sits at the top, the bar spans the width below it, and
        /// the detail label and Cancel button share the bottom row of a 550 by 130 client area
        /// scaled by DPI from 96.
        /// </summary>
        void CustomizeContainer()
        {
            m_CodeProduct = new System.Windows.Forms.Label();
            m_DefinitionProduct = new System.Windows.Forms.Label();
            m_ClientProduct = new System.Windows.Forms.ProgressBar();
            _SerializerProduct = new System.Windows.Forms.Button();
            ManagePage(this);
            m_CodeProduct.AutoSize = true;
            m_CodeProduct.Location = new System.Drawing.Point(20, 20);
            m_CodeProduct.Margin = new System.Windows.Forms.Padding(0);
            m_CodeProduct.Name = "lblFileName";
            m_CodeProduct.Size = new System.Drawing.Size(47, 14);
            m_CodeProduct.TabIndex = 0;
            m_CodeProduct.Text = "          ";
            m_DefinitionProduct.AutoSize = true;
            m_DefinitionProduct.Location = new System.Drawing.Point(20, 89);
            m_DefinitionProduct.Margin = new System.Windows.Forms.Padding(0);
            m_DefinitionProduct.Name = "lblProgress";
            m_DefinitionProduct.Size = new System.Drawing.Size(59, 14);
            m_DefinitionProduct.TabIndex = 1;
            m_DefinitionProduct.Text = "             ";
            m_ClientProduct.Location = new System.Drawing.Point(20, 50);
            m_ClientProduct.MarqueeAnimationSpeed = 30;
            m_ClientProduct.Name = "progressBar";
            m_ClientProduct.Size = new System.Drawing.Size(510, 23);
            ValidatePage(m_ClientProduct, 2);
            FindPage(_SerializerProduct, new System.Drawing.Point(455, 89));
            this._SerializerProduct.Margin = new System.Windows.Forms.Padding(0);
            this._SerializerProduct.Name = "btnCancel";
            DeletePage(this._SerializerProduct, new System.Drawing.Size(75, 23));
            ValidatePage(this._SerializerProduct, 3);
            this._SerializerProduct.Text = "Cancel";
            this._SerializerProduct.UseVisualStyleBackColor = true;
            // The Cancel button is the only route by which the cancel callback list is run.
            this._SerializerProduct.Click += new EventHandler(ResetContainer);
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            InsertPage(this, AutoScaleMode.Dpi);
            ClientSize = new System.Drawing.Size(550, 130);
            this.Controls.Add(this._SerializerProduct);
            this.Controls.Add(this.m_ClientProduct);
            this.Controls.Add(this.m_DefinitionProduct);
            this.Controls.Add(this.m_CodeProduct);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormProgress";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The field is copied to a local first so that a concurrent removal between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        private void VerifyContainer()
        {
            if (_InterceptorProduct || this.IsDisposed)
                return;
            var reference = m_GetterProduct;
            if (reference != null)
                reference();
        }

        /// <summary>
        /// Same local-copy pattern as VerifyContainer; CalcPage invokes the copied delegate.
        /// </summary>
        private void StartContainer()
        {
            if (_InterceptorProduct || this.IsDisposed)
                return;
            var instance = m_GetterProduct;
            if (instance != null)
                CalcPage(instance);
        }
    }
}
