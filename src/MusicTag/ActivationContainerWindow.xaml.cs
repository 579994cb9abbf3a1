using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;
using was.dna;

namespace MusicTag
{
	/// <summary>
	/// Interaction logic for ActivationContainerWindow.xaml
	/// </summary>
	public partial class ActivationContainerWindow : UserControl
	{

		/// <summary>
		/// Product name of the product to be activated
		/// </summary>
		private string	_productName;

		/// <summary>
		/// CDM file name
		/// </summary>
		private string	_cdmFileName;

		/// <summary>
		/// Activation Activation code prefix
		/// </summary>
		private string	_activationCodePrefix;

		/// <summary>
		/// Event fired when the activation is successful
		/// </summary>
		public event EventHandler OnActivatedSuccessfully;

		/// <summary>
		/// Event fired when the activation is cancelled
		/// </summary>
		public event EventHandler OnActivationCancelled;

		static string m_log;

		/// <summary>
		/// UserControl that is to be added to the main grid
		/// </summary>
		private TrialExpiredUserControl	_trialExpiredUserControl;
		private ReactivationUserControl	_reactivationUserControl;
		private ActivationUserControl	_activationUserControl;
		private TYFYPUserControl		_TYFYPUserControl;

		private string _cdmName;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ProductName">The name of the product to be shown to the user</param>
		/// <param name="ActivationCodePrefix">The resellerweb activation code prefix</param>
		public ActivationContainerWindow(string ProductName, string ActivationCodePrefix, string CDMFileName)
		{
			this.InitializeComponent();

			// Save product name and activation code prefix
			_productName			= ProductName;
			_activationCodePrefix	= ActivationCodePrefix;
			_cdmFileName			= CDMFileName;
		}

		/// <summary>
		/// Check to see if the given product is activated or not
		/// </summary>
		/// <param name="CDMKey">The CDM key of the product to be checked</param>
		/// <returns>True if activated, false otherwise</returns>
		public static bool IsActivated(string CDMKey)
		{
			// Any failure, including a corrupt CDM file, reports the product as not activated
			// rather than throwing.
			try
			{
				// If the file is changed, we need to treat the product as deactivated
				if(DNAProtection.CheckMD5() == false)
					return false;

				// Set the CDM folder
				string cdmFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MusicTag", CDMKey);
				string cdmFolder2 = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MusicTag", CDMKey);

				// check folder now
				string cdmFile = cdmFolder;
				// The per-user copy under LocalApplicationData wins. The machine-wide copy under
				// CommonApplicationData is used only when the per-user file is missing and the
				// machine-wide one exists.
				if(!File.Exists(cdmFile) && File.Exists(cdmFolder2))
				{
					cdmFile = cdmFolder2;
				}

				// The folder of whichever file was chosen is created before the path is handed to
				// DNA_SetCDMPathName.
				if(!Directory.Exists(Path.GetDirectoryName(cdmFile)))
					Directory.CreateDirectory(Path.GetDirectoryName(cdmFile));

				DNAWrapper.DNA_SetCDMPathName(cdmFile);

				// Set our langauge ID
				DNAWrapper.DNA_SetLanguage(0);

				// If the product is activated, DNA_Validate return positive value
				return (DNAWrapper.DNA_Validate(DNAProtection.ProductKey) > 0);
			}
			catch(Exception)
			{
				// CDM file might be corrupted or something, so return false
				return false;
			}
		}

		/// <summary>
		/// Perform activation for the user
		/// </summary>
		public void UserActivate()
		{
			// m_log is static, so it is shared by every instance. It is reset here and then
			// appended to by every later activation step.
			m_log = "Activation started";

			// Set the CDM Folder
			string	cdmFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)+ MusicTag.Properties.MusicTagProtection.Default.CDMFolder;

			// Check if the CDM folder exist. If not create it
			if(!Directory.Exists(cdmFolder))
				Directory.CreateDirectory(cdmFolder);

			// Set the CDM path name
			int result = DNAWrapper.DNA_SetCDMPathName(cdmFolder + "\\" + _cdmFileName);

			m_log += "Activating using CDM Folder:" + result;

			// Get the language id
			result = DNAWrapper.DNA_SetLanguage(0);

			m_log += " Lan:" + result;

			// Activate
			if(_trialExpiredUserControl == null)
			{
				// Create the user control
				_trialExpiredUserControl = new TrialExpiredUserControl(_productName, _activationCodePrefix);

				// Register event to keep track of what the user wants
				_trialExpiredUserControl.OnActivateClicked += new EventHandler(_trialExpiredUserControl_OnActivateClicked);
			}

			// Set the position
			_trialExpiredUserControl.Margin = new Thickness(0, 0, mainGrid.Margin.Right, mainGrid.Margin.Bottom);

			// A WPF element can have only one parent, so adding it again while it is already a
			// child would throw.
			if(mainGrid.Children.Contains(_trialExpiredUserControl) == false)
				mainGrid.Children.Add(_trialExpiredUserControl);
		}

		/// <summary>
		/// The code passed the prefix check: it names the licence from now on. A code the licence
		/// library already knows (DNA_Query above zero) goes to reactivation, any other to the
		/// first activation.
		/// </summary>
		private void _trialExpiredUserControl_OnActivateClicked(object sender, EventArgs e)
		{
			_cdmName = _trialExpiredUserControl.ActivationCode.Trim();
			mainGrid.Children.Clear();

			if (DNAWrapper.DNA_Query(DNAProtection.ProductKey, _cdmName) > 0)
			{
				_reactivationUserControl = new ReactivationUserControl(_productName, _cdmName);
				_reactivationUserControl.OnReActivateProductClicked += new EventHandler(_reactivationUserControl_OnReactivateClicked);
				_reactivationUserControl.Margin = new Thickness(0, 0, mainGrid.Margin.Right, mainGrid.Margin.Bottom);
				mainGrid.Children.Add(_reactivationUserControl);
			}
			else
			{
				_activationUserControl = new ActivationUserControl(_productName, _cdmName);
				_activationUserControl.OnActivateFirstTimeClick += new EventHandler(_activationUserControl_OnActivateClicked);
				_activationUserControl.Margin = new Thickness(0, 0, mainGrid.Margin.Right, mainGrid.Margin.Bottom);
				mainGrid.Children.Add(_activationUserControl);
			}
		}

		/// <summary>
		/// Event handler for the activate request of the ActivationUserControl.
		/// This event handler is fired when the user activates the product
		/// </summary>
		private void _activationUserControl_OnActivateClicked(object sender, EventArgs e)
		{
			// The wait cursor is restored at the end only if the activation call and result
			// handling do not throw.
			this.Cursor = Cursors.Wait;

			// Perform the activation call now
			int result = DNAWrapper.DNA_Activate(DNAProtection.ProductKey, _cdmName, _activationUserControl.Password, _activationUserControl.EMail);
			m_log += " res " + result;
			// Handle how to remove the UserControl now
			HandleActivationResult(result);

			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Event handler for the re-activate request of the ReactivationUserControl.
		/// This event handler is fired when the user re-activates the product
		/// </summary>
		private void _reactivationUserControl_OnReactivateClicked(object sender, EventArgs e)
		{
			// The wait cursor is restored at the end only if the reactivation call and result
			// handling do not throw.
			this.Cursor = Cursors.Wait;

			// Perform the re-activation call now
			int result = DNAWrapper.DNA_Reactivate(DNAProtection.ProductKey, _cdmName,
				_reactivationUserControl.CurrentPassword, _reactivationUserControl.NewPassword);
			m_log += "Activation heard reactivation " + result;

			// Handle how to remove the UserControl now
			HandleActivationResult(result);

			this.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Show either our own thank-you UserControl, the lockout UserControl or
		/// the activation error UserControl, based on the result
		/// 
		/// This method should be called by the two event handlers above after they make
		/// activation call (or re-activate call)
		/// </summary>
		/// <param name="result"></param>
		private void HandleActivationResult(int result)
		{
			// Show UserControl now based on the result
			switch (result)
			{
				// Hosts are told of success before the thank-you screen is added, so they react
				// while this panel is still shown.
				case  0:	// SUCCESS!. Show our own thank-you control and also release the parent
							// control
					OnActivatedSuccessfully?.Invoke(this, new EventArgs());
					// The thank-you control is created and its OnContinue handler registered only
					// once, so repeated successes do not add duplicate handlers.
					if(_TYFYPUserControl == null)
					{
						_TYFYPUserControl = new TYFYPUserControl(_productName);

						// Register event to close the control
						_TYFYPUserControl.OnContinue += new EventHandler(_TYFYPUserControl_OnContinue);
					}

					// Set the position
					_TYFYPUserControl.Margin = new Thickness(0, 0, mainGrid.Margin.Right, mainGrid.Margin.Bottom);

					if(mainGrid.Children.Contains(_TYFYPUserControl) == false)
						mainGrid.Children.Add(_TYFYPUserControl);
					break;

				// Result 3 shows a lockout screen that offers no way back to activation.
				case  3: // LOCKOUT;
					// Show error control, but without any button
					ActivationLockoutUserControl lockout = new ActivationLockoutUserControl(_productName);
					lockout.Margin					= new Thickness(0, 0, mainGrid.Margin.Right, mainGrid.Margin.Bottom);
					if(mainGrid.Children.Contains(lockout) == false)
						mainGrid.Children.Add(lockout);
					break;

				default:
					// Each failed result gets a fresh error control carrying the result code, with
					// its own Cancel and Try Again handlers.
					ActivationErrorUserControl control = new ActivationErrorUserControl(result);

					// Register events
					control.OnCancelClick	+= new EventHandler(_activationErrorUserControl_OnCancelClick);
					control.OnTryAgainClick	+= new EventHandler(_activationErrorUserControl_OnTryAgainClick);

					// Set the position of the UserControl
					if(mainGrid.Children.Contains(control)==false)
					{
						control.Margin = new Thickness(0, 0, mainGrid.Margin.Right, mainGrid.Margin.Bottom);
						mainGrid.Children.Add(control);
					}

					break;
			}
			m_log += " \r\nEND OF LOG";
		}

		private void _activationErrorUserControl_OnTryAgainClick(object sender, EventArgs e)
		{
			// Remove all user control so far, and show the trial expired control
			mainGrid.Children.Clear();
			// The cached trial-expired control is re-added after the Clear, so its
			// OnActivateClicked handler is not registered twice.
			UserActivate();
		}

		/// <summary>
		/// Event handler registered with ActivationErrorUserControl.OnCancelClick event,
		/// When fire, hide this control by raising _Close event and re-enable parent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _activationErrorUserControl_OnCancelClick(object sender, EventArgs e)
		{
			// Fire our own exit event
			_Close(this, null);
		}

		/// <summary>
		/// Event handler registered with thanks for your purchase UserControl,
		/// Once user clicked OK button, this event is fired, remove all user control
		/// from the main grid and hide this control by firing the _Close event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _TYFYPUserControl_OnContinue(object sender, EventArgs e)
		{
			// Close this control
			_Close(this, null);
		}

		private void _Close(object sender, RoutedEventArgs e)
		{
			// This is raised on every close path: the close button, Cancel on the error screen,
			// and Continue on the thank-you screen after a successful activation. A host handling
			// both events sees both after a success.
			if(OnActivationCancelled != null)
				OnActivationCancelled(this, null);

			// Close this control
			((Grid)this.VisualParent).Children.Remove(this);
		}
	}
}
