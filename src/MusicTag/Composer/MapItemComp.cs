/*
 * Shows a borderless progress dialog for a long-running job and lets the user cancel it. When the
 * dialog is shown, it puts the taskbar status into Normal and starts a timer. It also queues one
 * Tick on the UI thread right away. Each timer elapse then raises Tick again on the UI thread, and
 * the Tick handlers report back through updateActiveIndex or updateProgress. HideDialogProgress
 * sets the shared m_cancel flag, which makes later updates and ticks return early, then clears the
 * taskbar progress and closes the form.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using MusicTagWinApp;
using MusicTagWinApp.Win32.Taskbar;
using MusicTagWinApp.States;

namespace MusicTag.Composer
{
	internal class MapItemComp : Form
	{
		public event MapItemComp.ProgressDialogHandler Cancel;

		public event MapItemComp.ProgressDialogHandler Tick;

		private System.Timers.Timer ProgressTimer
		{
			get
			{
				return this._tmrPrgs;
			}
		}

		private MapperStatus TaskbarStatus
		{
			get
			{
				return this._tmgr;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			MapperStatus mapperStatus = this.TaskbarStatus;
			if (mapperStatus != null)
			{
				mapperStatus.SearchTokenizer(TaskbarProgressBarStatus.Normal);
			}
			this.ProgressTimer.Start();
			// BeginInvoke runs the first Tick after OnShown returns, so work starts without
			// waiting a full timer interval.
			this.BeginInvoke(new Action(this.onShownTick));
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (this.Cancel != null)
			{
				this.Cancel();
			}
			// The button is disabled so Cancel is raised at most once through it. The dialog stays
			// open until HideDialogProgress closes it.
			this.btnCancel.Enabled = false;
			this.ProgressTimer.Stop();
		}

		public void ShowDialogProgress()
		{
			if (!this.IsDisposed)
			{
				this.ShowDialog();
			}
		}

		public void HideDialogProgress()
		{
			// The flag is set before Close so any update or tick already queued on the UI thread
			// returns instead of touching a closed form.
			this.m_cancel = true;
			MapperStatus mapperStatus = this.TaskbarStatus;
			if (mapperStatus != null)
			{
				mapperStatus.SearchTokenizer(TaskbarProgressBarStatus.NoProgress);
			}
			this.ProgressTimer.Stop();
			if (!this.IsDisposed)
			{
				this.Close();
			}
		}

		private void togglePlay(ProgressBarStyle style)
		{
			if (this.progressBar.Style != style)
			{
				this.progressBar.Style = style;
			}
		}

		/// <summary>
		/// Switches to indeterminate mode: a marquee bar, the counter label hidden, and only v
		/// shown.
		/// </summary>
		public void updateActiveIndex(string v)
		{
			if (this.m_cancel || this.IsDisposed)
			{
				return;
			}
			this.togglePlay(ProgressBarStyle.Marquee);
			this.lblProgress.Hide();
			this.lblFileName.Text = v;
			MapperStatus mapperStatus = this.TaskbarStatus;
			if (mapperStatus != null)
			{
				mapperStatus.SearchTokenizer(TaskbarProgressBarStatus.Indeterminate);
			}
		}

		public void updateProgress(string val, int value, int max, string text)
		{
			if (this.m_cancel || this.IsDisposed)
			{
				return;
			}
			this.togglePlay(ProgressBarStyle.Blocks);
			this.lblProgress.Show();
			// Maximum is set before Value because ProgressBar rejects a Value above its current
			// Maximum. For example, going from 3/5 to 8/10 would fail if Value were set to 8 while
			// Maximum was still 5.
			this.progressBar.Maximum = max;
			this.progressBar.Value = value;
			this.lblProgress.Text = text;
			this.lblFileName.Text = val;
			MapperStatus mapperStatus = this.TaskbarStatus;
			if (mapperStatus != null)
			{
				mapperStatus.SearchTokenizer(TaskbarProgressBarStatus.Normal);
			}
			MapperStatus mapperStatus2 = this.TaskbarStatus;
			if (mapperStatus2 != null)
			{
				mapperStatus2.CallTokenizer(value, max);
			}
		}

		public void updateProgress(string filename, int current, int max)
		{
			// For current 3 and max 10, the label reads "3/10".
			this.updateProgress(filename, current, max, $"{current}/{max}");
		}

		public void updateProgress(string filename, int current, int max, int convertedCount, int copiedCount, int error)
		{
			// The resource format string receives the converted, copied and error counts as
			// arguments 0 to 2.
			this.updateProgress(filename, current, max, string.Format(MusicTagWinApp.Properties.Resources.CloneInterceptor(), convertedCount, copiedCount, error));
		}

		public void updateProgress(string filename, int current, int max, int convertedCount, int copiedCount, int trimmed, int multiChannels, int error)
		{
			this.updateProgress(filename, current, max, string.Format(MusicTagWinApp.Properties.Resources.EnableInterceptor(), new object[]
			{
				convertedCount,
				copiedCount,
				trimmed,
				multiChannels,
				error
			}));
		}

		private void tmrPrgs_Elapsed(object sender, EventArgs e)
		{
			if (this.m_cancel || this.IsDisposed)
			{
				return;
			}
			// Checking Enabled keeps an elapse that arrives after Stop from raising Tick. Invoke
			// waits until onTimerTick finishes on the UI thread.
			if (this.ProgressTimer.Enabled)
			{
				this.Invoke(new Action(this.onTimerTick));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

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
			this.btnCancel.Click += this.btnCancel_Click;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new System.Drawing.Size(550, 130);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.lblProgress);
			base.Controls.Add(this.lblFileName);
			this.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "FormProgress";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			base.Text = "FormProgress";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void onShownTick()
		{
			if (this.m_cancel || this.IsDisposed)
			{
				return;
			}
			if (this.Tick != null)
			{
				this.Tick();
			}
		}

		private void onTimerTick()
		{
			// Checked again because HideDialogProgress may have run between the elapse and this
			// marshalled call.
			if (this.m_cancel || this.IsDisposed)
			{
				return;
			}
			if (this.Tick != null)
			{
				this.Tick();
			}
		}

		/// <summary>
		/// Volatile so reads in tmrPrgs_Elapsed see the write from HideDialogProgress. Once set, it
		/// is never cleared.
		/// </summary>
		private volatile bool m_cancel;

		private readonly System.Timers.Timer _tmrPrgs;

		private readonly MapperStatus _tmgr;

		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label lblFileName;

		private System.Windows.Forms.Label lblProgress;

		private System.Windows.Forms.ProgressBar progressBar;

		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Parameterless, so Cancel and Tick pass no data to their handlers.
		/// </summary>
		public delegate void ProgressDialogHandler();
	}
}
