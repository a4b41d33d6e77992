// Stand-in for the host's forms library (DRAVEVIO.Robotics.Tps.Windows.Forms): the pendant's dialog, which
// lives inside a parent control, the controls and fonts the panels use, and the host's exception handling.
using System;
using System.Drawing;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
	public class GroupBox : System.Windows.Forms.GroupBox
	{
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}
	}

	public class Button : System.Windows.Forms.Button
	{
	}

	public class MenuItem : System.Windows.Forms.MenuItem
	{
	}

	public class MainMenu : System.Windows.Forms.MainMenu
	{
	}

	public static class TpsFont
	{
		public static readonly Font Font8 = new Font(FontFamily.GenericSansSerif, 8f);
		public static readonly Font Font14 = new Font(FontFamily.GenericSansSerif, 14f);
	}

	public static class ExceptionHelp
	{
		public static void ReThrowException(object sender, string method, GeneralException exception)
		{
			throw exception;
		}

		public static void GenerateException(object sender, string method, Exception exception)
		{
			throw new GeneralException(sender.GetType().Name + "." + method + ": " + exception.Message, exception);
		}

		/// <summary>
		/// Tells the user on standard error and lets the program go on.
		/// </summary>
		public static void HandleException(object sender, string method, Exception exception)
		{
			Console.Error.WriteLine(sender.GetType().Name + "." + method + ": " + exception.Message);
		}
	}

	/// <summary>
	/// A dialog shown inside a parent control: a title bar, the content in MainPanel, and a command bar with
	/// the items of Menu and OK and Cancel. The default size is the pendant's screen.
	/// </summary>
	public class GTPUMasterDialog : UserControl
	{
		private readonly Label _title = new Label();
		private readonly PictureBox _icon = new PictureBox();
		private readonly FlowLayoutPanel _commandBar = new FlowLayoutPanel();

		public GTPUMasterDialog()
		{
			MainPanel = new Panel();
			MainPanel.Dock = DockStyle.Fill;
			Panel titleBar = new Panel();
			titleBar.Dock = DockStyle.Top;
			titleBar.Height = 26;
			titleBar.BackColor = SystemColors.ActiveCaption;
			_icon.Dock = DockStyle.Left;
			_icon.Width = 26;
			_icon.SizeMode = PictureBoxSizeMode.CenterImage;
			_title.Dock = DockStyle.Fill;
			_title.TextAlign = ContentAlignment.MiddleLeft;
			titleBar.Controls.AddRange(new Control[] { _title, _icon });
			_commandBar.Dock = DockStyle.Bottom;
			_commandBar.Height = 44;
			_commandBar.Visible = false;
			// Docking goes from the last control to the first, so MainPanel fills what the bars leave.
			Controls.AddRange(new Control[] { MainPanel, _commandBar, titleBar });
			Size = new Size(640, 480);
			TextChanged += delegate { _title.Text = Text; };
		}

		public Panel MainPanel { get; private set; }
		public MainMenu Menu { get; set; }
		public bool ActionItemEnabled { get; set; }
		public bool CancelItemEnabled { get; set; }
		public bool FormAppearance { get; set; }

		public Image Icon
		{
			get { return _icon.Image; }
			set { _icon.Image = value; }
		}

		public BorderStyle ControlBorderStyle
		{
			get { return BorderStyle; }
			set { BorderStyle = value; }
		}

		/// <summary>
		/// Shows the dialog on top inside parent.
		/// </summary>
		public void ShowMe(Control parent)
		{
			FillCommandBar();
			parent.Controls.Add(this);
			BringToFront();
			Show();
		}

		/// <summary>
		/// Hides the dialog and takes it out of its parent.
		/// </summary>
		public void CloseMe()
		{
			Hide();
			if (Parent != null)
			{
				Parent.Controls.Remove(this);
			}
		}

		protected virtual void ActionItem_Click(object sender, EventArgs e)
		{
			CloseMe();
		}

		protected virtual void CancelItem_Click(object sender, EventArgs e)
		{
			CloseMe();
		}

		private void FillCommandBar()
		{
			_commandBar.Controls.Clear();
			if (Menu != null)
			{
				foreach (System.Windows.Forms.MenuItem menuItem in Menu.MenuItems)
				{
					System.Windows.Forms.Button command = AddCommand(menuItem.Text, string.Empty);
					command.Click += delegate
					{
						menuItem.PerformClick();
						command.Text = menuItem.Text;
					};
				}
			}
			if (ActionItemEnabled)
			{
				AddCommand("OK", "ActionItem").Click += ActionItem_Click;
			}
			if (CancelItemEnabled)
			{
				AddCommand("Cancel", "CancelItem").Click += CancelItem_Click;
			}
			_commandBar.Visible = _commandBar.Controls.Count > 0;
		}

		private System.Windows.Forms.Button AddCommand(string text, string name)
		{
			System.Windows.Forms.Button command = new System.Windows.Forms.Button();
			command.Text = text;
			command.Name = name;
			command.Size = new Size(140, 36);
			_commandBar.Controls.Add(command);
			return command;
		}
	}
}
