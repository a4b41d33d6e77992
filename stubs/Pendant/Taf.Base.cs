// Stand-in for the pendant host's plug-in contract (DRAVEVIO.Robotics.Taf.Base): the attributes by which
// the host finds a control panel, and the setup calls it makes on it.
using System;

namespace DRAVEVIO.Robotics.Taf.Base
{
	public enum TacContainerType
	{
		Menu
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TacAttribute : Attribute
	{
		public TacAttribute(TacContainerType containerType)
		{
		}
	}

	/// <summary>
	/// Names a control panel: the text ids of its name and comment, the assembly file and the class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class TacControlPanelInfoAttribute : Attribute
	{
		public TacControlPanelInfoAttribute(string textId, string commentId, string assemblyFile, string typeName)
		{
			TextId = textId;
			CommentId = commentId;
			AssemblyFile = assemblyFile;
			TypeName = typeName;
		}

		public string TextId { get; private set; }
		public string CommentId { get; private set; }
		public string AssemblyFile { get; private set; }
		public string TypeName { get; private set; }
		public string ImagePath { get; set; }
	}

	public interface ITacSetup
	{
		bool Install(object tafSite, object initData);
		void Uninstall();
	}
}
