// Stand-in for the pendant's display device library (DRAVEVIO.Robotics.Dcl): the platform it runs on and
// the display. The display's flash is the file flash.txt in the running program's folder, one Name=value
// a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DRAVEVIO.Robotics.Dcl
{
	public class GeneralException : Exception
	{
		public GeneralException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	public enum DevicePlatform
	{
		TPU,
		Win64FPI
	}

	public static class DclBase
	{
		/// <summary>
		/// Set by the environment variable DCL_PLATFORM (a DevicePlatform name); unset means the pendant's own.
		/// </summary>
		public static DevicePlatform Platform { get; set; } =
			(DevicePlatform)Enum.Parse(typeof(DevicePlatform), Environment.GetEnvironmentVariable("DCL_PLATFORM") ?? "TPU");
	}

	public static class TPU
	{
		private static readonly string FlashFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "flash.txt");

		public static class Display
		{
			public enum View
			{
				Left,
				Right
			}

			public const int FactoryBrightness = 5;
			public const int FactoryContrast = 16;

			/// <summary>
			/// Starts from what the flash holds, factory values where it holds nothing.
			/// </summary>
			static Display()
			{
				Dictionary<string, string> flash = File.Exists(FlashFile) ? NameValueFile.Read(FlashFile) : new Dictionary<string, string>();
				string value;
				Brightness = flash.TryGetValue("Brightness", out value) ? int.Parse(value) : FactoryBrightness;
				Contrast = flash.TryGetValue("Contrast", out value) ? int.Parse(value) : FactoryContrast;
				Rotation = flash.TryGetValue("Rotation", out value) ? (View)Enum.Parse(typeof(View), value) : View.Left;
			}

			public static int Brightness { get; set; }
			public static int Contrast { get; set; }
			public static View Rotation { get; set; }
		}

		public static void SaveToFlash()
		{
			File.WriteAllLines(FlashFile, new[] { "Brightness=" + Display.Brightness, "Contrast=" + Display.Contrast, "Rotation=" + Display.Rotation });
		}
	}

	/// <summary>
	/// Reads a file of Name=value lines, as the flash and the host's text table are.
	/// </summary>
	internal static class NameValueFile
	{
		public static Dictionary<string, string> Read(string path)
		{
			return File.ReadAllLines(path).Select(line => line.Split(new[] { '=' }, 2)).ToDictionary(pair => pair[0], pair => pair[1]);
		}
	}
}
