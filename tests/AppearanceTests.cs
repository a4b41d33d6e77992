/*
 * Drives the appearance panel as the host would and checks the results on the static Display and
 * in the flash file. Each test starts with no flash file, the TPU platform, display values 3, 10
 * and Left, and a shown 640x480 form as the screen. Open creates a panel and shows it in that
 * form. Step buttons are pressed by raising MouseDown; menu items and the OK and Cancel command
 * buttons are clicked. The constructor resets the shared display state, so it relies on the tests
 * running one at a time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using DRAVEVIO.Robotics.Dcl;
using DRAVEVIO.Robotics.Tps.ControlPanel;
using DRAVEVIO.Robotics.Tps.Controls;
using DRAVEVIO.Robotics.Tps.Resources;
using Xunit;

using Display = DRAVEVIO.Robotics.Dcl.TPU.Display;

// The display's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The panel as the host runs it: created with new and shown with ShowMe on a 640x480 screen.
	/// </summary>
	public class AppearanceTests : IDisposable
	{
		/// <summary>
		/// OnMouseDown is protected on Control, so it is fetched by reflection; Press calls it to
		/// raise a left-button MouseDown without a real mouse.
		/// </summary>
		private static readonly MethodInfo OnMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
		private readonly string _flash = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "flash.txt");
		private readonly TpsResourceManager _texts = new TpsResourceManager();
		private readonly Form _screen = new Form();

		public AppearanceTests()
		{
			// Deleting first lets tests judge saving by whether the file exists. It also means
			// Display's static constructor, if the next line triggers it, finds no flash.
			File.Delete(_flash);
			DclBase.Platform = DevicePlatform.TPU;
			// These values differ from the factory 5 and 16, so a factory reset shows up in the
			// asserts.
			Display.Brightness = 3;
			Display.Contrast = 10;
			Display.Rotation = Display.View.Left;
			_screen.ClientSize = new Size(640, 480);
			_screen.Show();
		}

		public void Dispose()
		{
			_screen.Dispose();
		}

		private TpsControlPanelAppearance Open()
		{
			TpsControlPanelAppearance panel = new TpsControlPanelAppearance();
			panel.ShowMe(_screen);
			return panel;
		}

		private static Control Find(Control panel, string name)
		{
			// Find searches nested controls, and Single throws on zero or several matches, so each
			// lookup also asserts the name is unique.
			return panel.Controls.Find(name, true).Single();
		}

		private static void Press(Control panel, string button, int times = 1)
		{
			for (int i = 0; i < times; i++)
			{
				// Repeated presses push past the limits to check clamping.
				OnMouseDown.Invoke(Find(panel, button), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
			}
		}

		private static TrackBar Bar(Control panel, string groupBox)
		{
			// The bar is the one TrackBar directly inside the named group box.
			return Find(panel, groupBox).Controls.OfType<TrackBar>().Single();
		}

		/// <summary>
		/// The ActionItem and CancelItem buttons exist only after ShowMe has filled the command
		/// bar, so the panel must be opened first.
		/// </summary>
		private static void Command(Control panel, string name)
		{
			((System.Windows.Forms.Button)Find(panel, name)).PerformClick();
		}

		[Fact]
		public void OpenShowsTheDisplayAndOffersTheOppositeRotation()
		{
			TpsControlPanelAppearance panel = Open();
			Assert.Same(_screen, panel.Parent);
			Assert.Equal(3, Bar(panel, "groupBox1").Value);
			Assert.Equal(10, Bar(panel, "groupBox2").Value);
			Assert.Equal(_texts.GetString("VIEWCPA_TXT_BRIGHTNESS"), Find(panel, "groupBox1").Text);
			Assert.Equal(_texts.GetString("VIEWCPA_TXT_FACTORY"), panel.Menu.MenuItems[0].Text);
			Assert.Equal(_texts.GetString("VIEWCPA_TXT_ROTATERIGHT"), panel.Menu.MenuItems[1].Text);

			Display.Rotation = Display.View.Right;
			// A panel created after the rotation changed offers Rotate left without being shown.
			Assert.Equal(_texts.GetString("VIEWCPA_TXT_ROTATELEFT"), new TpsControlPanelAppearance().Menu.MenuItems[1].Text);
		}

		[Fact]
		public void BrightnessButtonsStepWithinZeroToSeven()
		{
			TpsControlPanelAppearance panel = Open();
			Press(panel, "ConPanAppMorBriBtn");
			Assert.Equal(4, Display.Brightness);
			Assert.Equal(4, Bar(panel, "groupBox1").Value);
			// From 4, four presses would reach 8 but stop at 7. Eight presses down from 7 would
			// reach -1 but stop at 0.
			Press(panel, "ConPanAppMorBriBtn", 4);
			Assert.Equal(7, Display.Brightness);
			Press(panel, "ConPanAppLesBriBtn", 8);
			Assert.Equal(0, Display.Brightness);
			Assert.Equal(0, Bar(panel, "groupBox1").Value);
		}

		[Fact]
		public void ContrastButtonsStepWithinZeroToThirtyOne()
		{
			TpsControlPanelAppearance panel = Open();
			Press(panel, "ConPanAppLesConBtn");
			Assert.Equal(9, Display.Contrast);
			Assert.Equal(9, Bar(panel, "groupBox2").Value);
			// From 9, ten presses would reach -1 but stop at 0. Thirty-two presses up stop at 31.
			Press(panel, "ConPanAppLesConBtn", 10);
			Assert.Equal(0, Display.Contrast);
			Press(panel, "ConPanAppMorConBtn", 32);
			Assert.Equal(31, Display.Contrast);
			Assert.Equal(31, Bar(panel, "groupBox2").Value);
		}

		[Fact]
		public void Win64FPIHasNoContrastControlsYetFactoryResetsContrast()
		{
			DclBase.Platform = DevicePlatform.Win64FPI;
			TpsControlPanelAppearance panel = Open();
			Assert.Empty(panel.Controls.Find("ConPanAppMorConBtn", true));
			Assert.Empty(panel.Controls.Find("groupBox2", true));
			// Without the contrast group, the brightness group sits at a left edge of 203.
			Assert.Equal(203, Find(panel, "groupBox1").Left);

			// Factory settings still reset contrast on this platform, though no contrast controls
			// are shown.
			panel.Menu.MenuItems[0].PerformClick();
			Assert.Equal(Display.FactoryContrast, Display.Contrast);
			Assert.Equal(Display.FactoryBrightness, Bar(panel, "groupBox1").Value);
		}

		[Fact]
		public void FactorySettingsResetBrightnessAndContrast()
		{
			TpsControlPanelAppearance panel = Open();
			panel.Menu.MenuItems[0].PerformClick();
			Assert.Equal(Display.FactoryBrightness, Display.Brightness);
			Assert.Equal(Display.FactoryContrast, Display.Contrast);
			Assert.Equal(Display.FactoryBrightness, Bar(panel, "groupBox1").Value);
			Assert.Equal(Display.FactoryContrast, Bar(panel, "groupBox2").Value);
		}

		[Fact]
		public void RotateSwitchesTheDisplayAtOnceAndItsTextFollows()
		{
			TpsControlPanelAppearance panel = Open();
			panel.Menu.MenuItems[1].PerformClick();
			Assert.Equal(Display.View.Right, Display.Rotation);
			Assert.Equal(_texts.GetString("VIEWCPA_TXT_ROTATELEFT"), panel.Menu.MenuItems[1].Text);
			panel.Menu.MenuItems[1].PerformClick();
			Assert.Equal(Display.View.Left, Display.Rotation);
			Assert.Equal(_texts.GetString("VIEWCPA_TXT_ROTATERIGHT"), panel.Menu.MenuItems[1].Text);
		}

		[Fact]
		public void OkSavesAChangeToFlashThroughTheProgressWindowAndCloses()
		{
			TpsControlPanelAppearance panel = Open();
			Control shown = null;
			// The last control added to the panel is the one OK shows while saving.
			panel.ControlAdded += (sender, e) => shown = e.Control;
			Press(panel, "ConPanAppMorBriBtn");
			panel.Menu.MenuItems[1].PerformClick();
			Command(panel, "ActionItem");
			Assert.IsType<ProgressWndFlash>(shown);
			Assert.Equal(_texts.GetString("VIEWCPA_TXT_TITLE"), shown.Text);
			// The progress window is already disposed when the click returns, so saving ran before
			// the click finished.
			Assert.True(shown.IsDisposed);
			// Brightness 4 comes from one press, contrast 10 is unchanged, and Right comes from
			// the menu. This is SaveToFlash's Name=value order.
			Assert.Equal(new[] { "Brightness=4", "Contrast=10", "Rotation=Right" }, File.ReadAllLines(_flash));
			Assert.Null(panel.Parent);

			File.Delete(_flash);
			panel = Open();
			// With nothing changed since opening, OK closes without writing the flash.
			Command(panel, "ActionItem");
			Assert.False(File.Exists(_flash));
			Assert.Null(panel.Parent);
		}

		[Fact]
		public void CancelRestoresWhatWasThereAtOpenAndCloses()
		{
			TpsControlPanelAppearance panel = Open();
			Press(panel, "ConPanAppMorBriBtn");
			Press(panel, "ConPanAppLesConBtn");
			panel.Menu.MenuItems[1].PerformClick();
			Command(panel, "CancelItem");
			Assert.Equal(3, Display.Brightness);
			Assert.Equal(10, Display.Contrast);
			Assert.Equal(Display.View.Left, Display.Rotation);
			Assert.Null(panel.Parent);
			Assert.False(File.Exists(_flash));
		}

		[Fact]
		public void ProgressWindowGivenAViewRotatesWithoutFlash()
		{
			// Given a View, the window rotates the display without writing flash and leaves the
			// screen empty.
			new ProgressWndFlash("Title", "Action").ShowMe(_screen, Display.View.Right);
			Assert.Equal(Display.View.Right, Display.Rotation);
			Assert.False(File.Exists(_flash));
			Assert.Empty(_screen.Controls);

			// With a string instead, it throws GeneralException and still leaves nothing on the
			// screen.
			Assert.Throws<GeneralException>(() => new ProgressWndFlash("Title", "Action").ShowMe(_screen, "Left"));
			Assert.Empty(_screen.Controls);
		}
	}
}
