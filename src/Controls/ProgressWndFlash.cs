using System;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Dcl;

using DRAVEVIO.Robotics.Tps.Windows.Forms;

using Display = DRAVEVIO.Robotics.Dcl.TPU.Display;


namespace DRAVEVIO.Robotics.Tps.Controls
{
	/// <summary>
	/// Window that Shows a Message
	/// </summary>

	internal class ProgressWndFlash : GTPUMasterDialog
	{
		/// <summary>
		/// Label that contains the message.
		/// </summary>
		private Label _lbAction;

		/// <summary>
		/// Shows ActionTxt under the title Title; the label's text replaces the designer
		/// placeholder set in InitializeComponent.
		/// </summary>
		public ProgressWndFlash(String Title, String ActionTxt)
		{
			// Required for Window Form Designer support.
			InitializeComponent();
			_lbAction.Text = ActionTxt;
			Text = Title;
			_lbAction.Font = DRAVEVIO.Robotics.Tps.Windows.Forms.TpsFont.Font14;
			ControlBorderStyle = BorderStyle.FixedSingle;
		}

		public void ShowMe(Control newParent, object rotate)
		{
			try
			{  
				// Centres the window horizontally and places it a quarter of the way down the
				// parent; it must run before ShowMe so the window appears in place.
				Location = new System.Drawing.Point((newParent.Width - Width) / 2, (newParent.Height - Height) / 4);
				ShowMe(newParent);
				// Repaints the message before the blocking call below, so it is visible while the
				// work runs.
				Refresh();
				// A non-null rotate must be a boxed Display.View, since the cast throws otherwise;
				// null means store the settings to flash instead.
				if(rotate != null)
				{
					Display.Rotation = (Display.View)rotate;
				}
				else
				{
					Dcl.TPU.SaveToFlash();
				} 
			}
			catch(GeneralException Exp)
			{
				ExceptionHelp.ReThrowException(this, "ShowMe", Exp);
			}
			catch(System.Exception exp)
			{
				ExceptionHelp.GenerateException(this, "ShowMe", exp);
			}
			finally
			{
				// The window closes and disposes itself, also when the work fails, so it is used once per instance.
				CloseMe();
				Dispose();
			}
		}

		private void InitializeComponent()
		{
			this._lbAction = new System.Windows.Forms.Label();

			this.MainPanel.Controls.AddRange(new System.Windows.Forms.Control[] {this._lbAction});
			this.MainPanel.Size = new System.Drawing.Size(286, 124);
			this._lbAction.Location = new System.Drawing.Point(8, 22);
			this._lbAction.Size = new System.Drawing.Size(272, 100);
			this._lbAction.Text = "_lbAction";
			this._lbAction.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Text = "VIEWCAL_TXT_PROGRESSWND";
			this.FormAppearance = true;
			this.Size = new System.Drawing.Size(288, 152);
		}
	}
}
