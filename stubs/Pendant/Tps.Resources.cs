// Stand-in for the host's resource library (DRAVEVIO.Robotics.Tps.Resources): texts from the text table
// TpsTexts.txt (one ID=text a line) and images from their files, both in the running program's folder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using DRAVEVIO.Robotics.Dcl;

namespace DRAVEVIO.Robotics.Tps.Resources
{
	public class TpsResourceManager
	{
		private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
		private readonly Dictionary<string, string> _texts = NameValueFile.Read(Path.Combine(Folder, "TpsTexts.txt"));

		public string GetString(string id)
		{
			return _texts[id];
		}

		public Image GetImage(string fileName)
		{
			return Image.FromFile(Path.Combine(Folder, fileName));
		}
	}
}
