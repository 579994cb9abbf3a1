/*
 * A borderless modal progress dialog that shows an image, a message and an optional cancel button.
 * While it is shown, it passes indeterminate taskbar progress to the FilterQueue it was built
 * with, and it clears that progress when closed. Callers set the message with CustomizeValue, set
 * the cancel callback with CalculateValue and choose whether the button shows with ConcatValue.
 * They then open the dialog with ResetValue and close it with ExcludeValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MusicTag.Containers;
using MusicTagWinApp.Properties;
using MusicTagWinApp.Win32.Taskbar;

namespace MusicTagWinApp.Consumers;

internal class RefParameter : Form
{
	/// <summary>
	/// This is the owner whose taskbar progress is driven. The null-conditional calls allow it to
	/// be null.
	/// </summary>
	private readonly FilterQueue m_ConfigParameter;

	/// <summary>
	/// Runs when the cancel button is clicked. If it is null, clicking does nothing.
	/// </summary>
	private Action broadcasterParameter;

	private System.ComponentModel.IContainer structParameter;

	private Label systemParameter;

	private Label m_CallbackParameter;

	private Button candidateParameter;

	public void CustomizeValue(string def)
	{
		m_CallbackParameter.Text = def;
	}

	public string ReadValue()
	{
		return m_CallbackParameter.Text;
	}

	public void CalculateValue(Action def)
	{
		broadcasterParameter = def;
	}

	public Action PushValue()
	{
		return broadcasterParameter;
	}

	private FilterQueue IncludeValue()
	{
		return m_ConfigParameter;
	}

	public RefParameter(FilterQueue ident)
	{
		// The controls must exist before the button text is set, so the layout is built first. The
		// resource text then replaces the literal "Cancel" set in SearchValue.
		SearchValue();
		m_ConfigParameter = ident;
		candidateParameter.Text = Resources.Cancel;
	}

	protected override void OnShown(EventArgs first)
	{
		base.OnShown(first);
		IncludeValue()?.SearchParameter(TaskbarProgressBarStatus.Indeterminate);
	}

	protected override void OnClosed(EventArgs config)
	{
		base.OnClosed(config);
		IncludeValue()?.SearchParameter(TaskbarProgressBarStatus.NoProgress);
	}

	/// <summary>
	/// ShowDialog blocks the caller until the form closes. A disposed form is not reopened.
	/// </summary>
	public void ResetValue()
	{
		if (!IsDisposed)
		{
			ShowDialog();
		}
	}

	/// <summary>
	/// Closing a modal form ends the ShowDialog call in ResetValue.
	/// </summary>
	public void ExcludeValue()
	{
		if (!IsDisposed)
		{
			Close();
		}
	}

	/// <summary>
	/// The default of true hides the button and shrinks the form to 60 pixels. False shows the
	/// button and restores the 100-pixel height, which fits the button placed at y 60.
	/// </summary>
	public void ConcatValue(bool isspec = true)
	{
		candidateParameter.Visible = !isspec;
		Height = (candidateParameter.Visible ? 100 : 60);
	}

	/// <summary>
	/// Only invokes the callback. The dialog stays open until ExcludeValue or Close is called.
	/// </summary>
	private void CalcValue(object value, EventArgs ivk)
	{
		PushValue()?.Invoke();
	}

	protected override void Dispose(bool isv)
	{
		if (isv && structParameter != null)
		{
			structParameter.Dispose();
		}
		base.Dispose(isv);
	}

	private void SearchValue()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefParameter));
		systemParameter = new System.Windows.Forms.Label();
		m_CallbackParameter = new System.Windows.Forms.Label();
		candidateParameter = new System.Windows.Forms.Button();
		this.SuspendLayout();
		systemParameter.Image = (System.Drawing.Image)resources.GetObject("lblProgress.Image");
		systemParameter.Location = new System.Drawing.Point(16, 16);
		systemParameter.Margin = new System.Windows.Forms.Padding(0);
		systemParameter.Name = "lblProgress";
		systemParameter.Size = new System.Drawing.Size(32, 32);
		systemParameter.TabIndex = 8;
		m_CallbackParameter.AutoSize = true;
		m_CallbackParameter.Location = new System.Drawing.Point(64, 25);
		m_CallbackParameter.Margin = new System.Windows.Forms.Padding(0);
		m_CallbackParameter.Name = "lblMessage";
		m_CallbackParameter.Size = new System.Drawing.Size(89, 14);
		m_CallbackParameter.TabIndex = 9;
		m_CallbackParameter.Text = "Downloading...";
		candidateParameter.Location = new System.Drawing.Point(150, 60);
		candidateParameter.Name = "btnCancel";
		candidateParameter.Size = new System.Drawing.Size(75, 23);
		candidateParameter.TabIndex = 10;
		candidateParameter.Text = "Cancel";
		candidateParameter.UseVisualStyleBackColor = true;
		candidateParameter.Click += new System.EventHandler(CalcValue);
		this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(250, 100);
		// With no control box and no border, the user has no window button to close the form.
		this.ControlBox = false;
		this.Controls.Add((System.Windows.Forms.Control)candidateParameter);
		this.Controls.Add((System.Windows.Forms.Control)m_CallbackParameter);
		this.Controls.Add((System.Windows.Forms.Control)systemParameter);
		this.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "FormProgress2";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "FormProgress2";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
