/*
 * Lets the user adjust the device display's brightness, contrast and rotation, writing each change
 * to Display at once so it shows live. The constructor snapshots the current values. Plus and
 * minus buttons step brightness or contrast by one within fixed limits and mirror the result on
 * read-only track bars; the menu resets to factory values or flips the rotation. Accepting
 * compares live values with the snapshot and, if they differ, saves to flash through
 * ProgressWndFlash; cancelling writes the snapshot back. On Win64FPI the contrast group is never
 * created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Taf.Base;

using DRAVEVIO.Robotics.Dcl;

using DRAVEVIO.Robotics.Tps.Controls;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Windows.Forms;

using Display = DRAVEVIO.Robotics.Dcl.TPU.Display;


namespace DRAVEVIO.Robotics.Tps.ControlPanel
{
	/// <summary>
	/// Description of TpsControlPanelAppearance.
	/// </summary>
	[TacControlPanelInfo("VIEWCPA_TXT_CONTROL", "VIEWCPA_TXT_COMMENT", "TpsControlPanelAppearance.dll", "DRAVEVIO.Robotics.Tps.ControlPanel.TpsControlPanelAppearance", ImagePath="tpu-cpAppearance32.png")]
	[TacAttribute(TacContainerType.Menu)]
	public class TpsControlPanelAppearance : GTPUMasterDialog, ITacSetup
	{
		/// <summary>
		/// Inclusive limits for the step handlers. The track bars keep their default minimum of 0
		/// and take these maxima, so brightness runs 0 to 7 and contrast 0 to 31.
		/// </summary>
		private const int _minBrightness = 0;
		private const int _maxBrightness = 7;
		private const int _minContrast = 0;
		private const int _maxContrast = 31;

		private DRAVEVIO.Robotics.Tps.Windows.Forms.GroupBox groupBox1;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.GroupBox groupBox2;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private TrackBar trackBarBrightness;
		private TrackBar trackBarContrast;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.Button _btMoreBrightness;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.Button _btLessBrightness;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.Button _btMoreContrast;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.Button _btLessContrast;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem _miFactorySettings;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem _miRotate;
		private TpsResourceManager _tpsRM;

		/// <summary>
		/// Display values captured in the constructor. Cancel restores them and DataHasBeenChanged
		/// compares against them.
		/// </summary>
		private int _initialBrightness;
		private int _initialContrast;
		/// <summary>
		/// Rotation chosen in this dialog. It is tracked here rather than read back from Display,
		/// and only the rotate menu handler changes it.
		/// </summary>
		private Display.View _currentRotation;
		private Display.View _initialRotation;

		public TpsControlPanelAppearance()
		{
			try
			{
				// Must exist before InitializeComponent, which takes every caption and image from
				// it.
				this._tpsRM = new TpsResourceManager();
				InitializeComponent();
				ABBinit();
				// The snapshot must be taken before InitializeDataForTabs copies it into the track
				// bars and before the rotate caption below reads _initialRotation.
				SaveAllSettingsIfCancel();
				this.InitializeDataForTabs();
				_miFactorySettings.Text = _tpsRM.GetString("VIEWCPA_TXT_FACTORY");
				// The caption offers the direction the next click will turn to: from Left it
				// offers right, and from any other view it offers left.
				if(_initialRotation == Display.View.Left)
				{
					_miRotate.Text = _tpsRM.GetString("VIEWCPA_TXT_ROTATERIGHT");
				}
				else
				{
					_miRotate.Text = _tpsRM.GetString("VIEWCPA_TXT_ROTATELEFT");
				}
				Name = "ConPanApp";
			}
			catch(GeneralException Exp)
			{
				ExceptionHelp.ReThrowException(this, "TpsControlPanelAppearance", Exp);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.GenerateException(this, "TpsControlPanelAppearance", exp);
			}
		}

		/// <summary>
		/// On Win64FPI the contrast group is skipped and the brightness group moves right by 180,
		/// landing at x = 203 instead of 23. The contrast fields then stay null.
		/// </summary>
		private void InitializeComponent()
		{
			int xOffset = 0;
			this._miFactorySettings = new DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem();
			this._miRotate = new DRAVEVIO.Robotics.Tps.Windows.Forms.MenuItem();

			this.groupBox1 = new DRAVEVIO.Robotics.Tps.Windows.Forms.GroupBox();
			this.trackBarBrightness = new System.Windows.Forms.TrackBar();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._btMoreBrightness = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();
			this._btLessBrightness = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox1.Title = _tpsRM.GetString("VIEWCPA_TXT_BRIGHTNESS");
			this.label2.Text = _tpsRM.GetString("COMMON_TXT_MIN");
			this.label3.Text = _tpsRM.GetString("COMMON_TXT_MAX");

			if(DclBase.Platform == DevicePlatform.Win64FPI)
			{
				xOffset = 180;
			}
			else
			{
				this.groupBox2 = new DRAVEVIO.Robotics.Tps.Windows.Forms.GroupBox();
				this.trackBarContrast = new System.Windows.Forms.TrackBar();
				this.label4 = new System.Windows.Forms.Label();
				this.label5 = new System.Windows.Forms.Label();
				this._btMoreContrast = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();
				this._btLessContrast = new DRAVEVIO.Robotics.Tps.Windows.Forms.Button();
				this.groupBox2.SuspendLayout();

				this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {this.trackBarContrast,
																						this.label4,
																						this.label5,
																						this._btMoreContrast,
																						this._btLessContrast});
				this.groupBox2.Location = new System.Drawing.Point(319, 75);
				this.groupBox2.Name = "groupBox2";
				this.groupBox2.Size = new System.Drawing.Size(280, 192);
				this.groupBox2.Title = _tpsRM.GetString("VIEWCPA_TXT_CONTRAST");
				this.trackBarContrast.Location = new System.Drawing.Point(16, 72);
				this.trackBarContrast.Maximum = _maxContrast;
				this.trackBarContrast.Size = new System.Drawing.Size(248, 42);
				this.trackBarContrast.Enabled = false;
				this.label4.Location = new System.Drawing.Point(148, 56);
				this.label4.Size = new System.Drawing.Size(120, 16);
				this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
				this.label4.Font = DRAVEVIO.Robotics.Tps.Windows.Forms.TpsFont.Font8;
				this.label4.Text = label3.Text;
				this.label5.Location = new System.Drawing.Point(17, 56);
				this.label5.Size = new System.Drawing.Size(120, 16);
				this.label5.Font = DRAVEVIO.Robotics.Tps.Windows.Forms.TpsFont.Font8;
				this.label5.Text = label2.Text;
				this._btMoreContrast.BackColor = Color.Silver;
				this._btMoreContrast.Location = new System.Drawing.Point(172, 120);
				this._btMoreContrast.Size = new System.Drawing.Size(48, 48);
				this._btMoreContrast.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoreContrastMouseDown);
				this._btLessContrast.BackColor = Color.Silver;
				this._btLessContrast.Location = new System.Drawing.Point(28, 120);
				this._btLessContrast.Size = new System.Drawing.Size(48, 48);
				this._btLessContrast.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LessContrastMouseDown);
				this._btLessContrast.Name = "ConPanAppLesConBtn";
				this._btMoreContrast.Name = "ConPanAppMorConBtn";
				this._btLessContrast.BackgroundImage = _tpsRM.GetImage("tpu-blueminus32.png");
				this._btMoreContrast.BackgroundImage = _tpsRM.GetImage("tpu-blueplus32.png");

				this.MainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {this.groupBox2});
				this.groupBox2.ResumeLayout(false);
			}

			this._miFactorySettings.Click += new System.EventHandler(this._miFactorySettings_Click);
			this._miRotate.Click += new System.EventHandler(this._miRotate_Click);

			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {this.trackBarBrightness,
																					this.label3,
																					this.label2,
																					this._btMoreBrightness,
																					this._btLessBrightness});
			this.groupBox1.Location = new System.Drawing.Point(xOffset + 23, 75);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 192);
			this.trackBarBrightness.Location = new System.Drawing.Point(16, 72);
			this.trackBarBrightness.Maximum = _maxBrightness;
			this.trackBarBrightness.Size = new System.Drawing.Size(248, 42);
			this.trackBarBrightness.Enabled = false;
			this.label3.Location = new System.Drawing.Point(148, 56);
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label3.Font = DRAVEVIO.Robotics.Tps.Windows.Forms.TpsFont.Font8;
			this.label2.Location = new System.Drawing.Point(17, 56);
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.Font = DRAVEVIO.Robotics.Tps.Windows.Forms.TpsFont.Font8;
			this._btMoreBrightness.BackColor = Color.Silver;
			this._btMoreBrightness.Location = new System.Drawing.Point(168, 120);
			this._btMoreBrightness.Size = new System.Drawing.Size(48, 48);
			this._btMoreBrightness.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoreBrightnessMouseDown);
			this._btLessBrightness.BackColor = Color.Silver;
			this._btLessBrightness.Location = new System.Drawing.Point(24, 120);
			this._btLessBrightness.Size = new System.Drawing.Size(48, 48);
			this._btLessBrightness.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LessBrightnessMouseDown);
			this._btLessBrightness.Name = "ConPanAppLesBriBtn";
			this._btMoreBrightness.Name = "ConPanAppMorBriBtn";
			this._btLessBrightness.BackgroundImage = _tpsRM.GetImage("tpu-blueminus32.png");
			this._btMoreBrightness.BackgroundImage = _tpsRM.GetImage("tpu-blueplus32.png");

			this.Menu = new DRAVEVIO.Robotics.Tps.Windows.Forms.MainMenu();
			this.Menu.MenuItems.Add(this._miFactorySettings);
			this.Menu.MenuItems.Add(this._miRotate);

			this.ActionItemEnabled = true;
			this.CancelItemEnabled = true;
			this.Icon = _tpsRM.GetImage("tpu-cpAppearance16.png");
			this.MainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {this.groupBox1});
			this.groupBox1.ResumeLayout(false);
		}

		private void ABBinit()
		{
		}

		private bool DataHasBeenChanged()
		{
			bool status = false;
			try
			{
				// Brightness and contrast are read live from Display, but rotation uses the field
				// kept by the rotate handler.
				if (   (Display.Brightness != _initialBrightness)
					|| (Display.Contrast   != _initialContrast)
					|| (rotationHasBeenChanged() == true)
				   )
				{
					status = true;
				}
			}
			catch(GeneralException Exp)
			{
				ExceptionHelp.ReThrowException(this, "DataHasBeenChanged", Exp);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.GenerateException(this, "DataHasBeenChanged", exp);
			}
			return status;
		}

		private bool rotationHasBeenChanged()
		{
			return _currentRotation != _initialRotation;
		}

		private void SaveAllSettingsIfCancel()
		{
			try
			{
				// Every later comparison and the cancel path depend on these values.
				// _currentRotation starts equal to the snapshot, so rotationHasBeenChanged stays
				// false until the menu is used.
				this._initialBrightness = Display.Brightness;
				this._initialContrast  = Display.Contrast;
				this._initialRotation = Display.Rotation;
				this._currentRotation   = _initialRotation;
			}
			catch(GeneralException Exp)
			{
				ExceptionHelp.ReThrowException(this, "SaveAllSettingsIfCancel", Exp);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.GenerateException(this, "SaveAllSettingsIfCancel", exp);
			}
		}

		/// <summary>
		/// Writes the whole snapshot back, rotation included, which undoes any live changes made
		/// since the constructor.
		/// </summary>
		private void RestoreAllSettingsAfterCancel()
		{
			try
			{
				Display.Brightness = _initialBrightness;
				Display.Contrast   = _initialContrast;
				Display.Rotation   = _initialRotation;
			}
			catch(GeneralException Exp)
			{
				ExceptionHelp.ReThrowException(this, "RestoreAllSettingsAfterCancel", Exp);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.GenerateException(this, "RestoreAllSettingsAfterCancel", exp);
			}
		}

		private void LessBrightnessMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// The step is skipped at the limit, so a press at 0 does nothing. From 3 it writes
				// 2, and the track bar then reads the value back from Display.
				if (Display.Brightness != _minBrightness)
				{
					Display.Brightness = Display.Brightness - 1;
					this.trackBarBrightness.Value = Display.Brightness;
				}
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "LessBrightnessMouseDown", exp);
			}
		}

		private void MoreBrightnessMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (Display.Brightness != _maxBrightness)
				{
					Display.Brightness = Display.Brightness + 1;
					this.trackBarBrightness.Value = Display.Brightness;
				}
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "MoreBrightnessMouseDown", exp);
			}
		}

		private void LessContrastMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Steps the same way as brightness, within 0 to 31. These handlers are attached
				// only when the contrast group exists.
				if (Display.Contrast != _minContrast)
				{
					Display.Contrast = Display.Contrast - 1;
					this.trackBarContrast.Value = Display.Contrast;
				}
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "MoreBrightnessMouseDown", exp);
			}
		}

		private void MoreContrastMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (Display.Contrast != _maxContrast)
				{
					Display.Contrast = Display.Contrast + 1;
					this.trackBarContrast.Value = Display.Contrast;
				}
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "MoreBrightnessMouseDown", exp);
			}
		}


		private void InitializeDataForTabs()
		{
			try
			{
				this.trackBarBrightness.Value = _initialBrightness;
				// The contrast bar does not exist on Win64FPI, so it is set only on other
				// platforms.
				if(DclBase.Platform != DevicePlatform.Win64FPI)
				{
					this.trackBarContrast.Value = _initialContrast;
				}
			}
			catch(GeneralException Exp)
			{
				ExceptionHelp.ReThrowException(this, "InitializeDataForTabs", Exp);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.GenerateException(this, "InitializeDataForTabs", exp);
			}
		}

		/// <summary>
		/// Changes brightness and contrast live but leaves rotation alone. Nothing is stored until
		/// the action item is accepted.
		/// </summary>
		private void _miFactorySettings_Click(object sender, System.EventArgs e)
		{
			try
			{
				Display.Brightness = Display.FactoryBrightness;
				Display.Contrast   = Display.FactoryContrast;
				if(DclBase.Platform != DevicePlatform.Win64FPI)
				{
					this.trackBarContrast.Value = Display.Contrast;
				}
				this.trackBarBrightness.Value = Display.Brightness;
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "_miFactorySettings_Click", exp);
			}
		}

		private void _miRotate_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Toggles between Left and Right, and any starting view other than Left becomes
				// Left. For example, Left becomes Right, the caption switches to the rotate-left
				// text, and Display turns at once.
				_currentRotation = (_currentRotation == Display.View.Left) ? Display.View.Right : Display.View.Left;
				if(_currentRotation == Display.View.Left)
				{
					_miRotate.Text = _tpsRM.GetString("VIEWCPA_TXT_ROTATERIGHT");
				}
				else
				{
					_miRotate.Text = _tpsRM.GetString("VIEWCPA_TXT_ROTATELEFT");
				}
				Display.Rotation = _currentRotation;
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "_miRotate_Click", exp);
			}
		}

		protected override void ActionItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (DataHasBeenChanged() == true)
				{
					// Only the rotation snapshot moves to the accepted value. The brightness and
					// contrast snapshots keep their constructor values.
					this._initialRotation = _currentRotation;
					// A null rotate argument makes ShowMe call SaveToFlash, and the window closes
					// and disposes itself afterwards.
					ProgressWndFlash wndBusy = new ProgressWndFlash(_tpsRM.GetString("VIEWCPA_TXT_TITLE"), _tpsRM.GetString("VIEWCPA_TXT_FLASH"));
					wndBusy.ShowMe(this, null);
				}
				// Runs whether or not anything changed, so an unchanged dialog skips the flash
				// write.
				base.ActionItem_Click(sender, e);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "ActionItem_Click", exp);
			}
		}

		protected override void CancelItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Restores the display before the base cancel handling runs.
				RestoreAllSettingsAfterCancel();
				base.CancelItem_Click(sender, e);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.HandleException(this, "CancelItem_Click", exp);
			}
		}

		#region ITacSetup Members

		public void Uninstall()
		{}

		/// <summary>
		/// Reports success without using either argument.
		/// </summary>
		public bool Install(object tafSite, object initData)
		{
			return true;
		}

		#endregion
	}
}
