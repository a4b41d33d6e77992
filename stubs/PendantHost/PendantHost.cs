// Stand-in for the pendant's host program: a 640x480 window, the pendant's screen, that lists the control
// panels found in the assemblies of its own folder and opens the one chosen.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Taf.Base;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Tps.Windows.Forms;

namespace DRAVEVIO.Robotics.PendantHost
{
	public class PendantHost : Form
	{
		private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
		private readonly TpsResourceManager _tpsRM = new TpsResourceManager();
		private readonly FlowLayoutPanel _list = new FlowLayoutPanel();

		public PendantHost()
		{
			Text = "Pendant";
			ClientSize = new Size(640, 480);
			_list.Dock = DockStyle.Fill;
			Controls.Add(_list);
			foreach (string file in Directory.GetFiles(Folder, "*.dll"))
			{
				foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
				{
					foreach (TacControlPanelInfoAttribute info in type.GetCustomAttributes(typeof(TacControlPanelInfoAttribute), false))
					{
						AddEntry(info);
					}
				}
			}
		}

		private void AddEntry(TacControlPanelInfoAttribute info)
		{
			System.Windows.Forms.Button entry = new System.Windows.Forms.Button();
			entry.Size = new Size(400, 64);
			entry.Image = _tpsRM.GetImage(info.ImagePath);
			entry.ImageAlign = ContentAlignment.MiddleLeft;
			entry.TextImageRelation = TextImageRelation.ImageBeforeText;
			entry.TextAlign = ContentAlignment.MiddleLeft;
			entry.Text = _tpsRM.GetString(info.TextId) + "\n" + _tpsRM.GetString(info.CommentId);
			entry.Click += delegate { Open(info); };
			_list.Controls.Add(entry);
		}

		/// <summary>
		/// Creates the panel that info names, installs it and shows it on the screen until it closes.
		/// </summary>
		private void Open(TacControlPanelInfoAttribute info)
		{
			GTPUMasterDialog panel;
			try
			{
				panel = (GTPUMasterDialog)Assembly.LoadFrom(Path.Combine(Folder, info.AssemblyFile)).CreateInstance(info.TypeName);
			}
			catch (TargetInvocationException exp)
			{
				ExceptionHelp.HandleException(this, "Open", exp.InnerException);
				return;
			}
			ITacSetup setup = (ITacSetup)panel;
			setup.Install(null, null);
			panel.ParentChanged += delegate
			{
				if (panel.Parent == null)
				{
					// After the click that closed the panel has run its course.
					BeginInvoke((MethodInvoker)delegate
					{
						setup.Uninstall();
						panel.Dispose();
						_list.Show();
					});
				}
			};
			_list.Hide();
			panel.ShowMe(this);
		}

		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new PendantHost());
		}
	}
}
