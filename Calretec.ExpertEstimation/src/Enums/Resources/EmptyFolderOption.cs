/*
 * Four empty-subfolder options, numbered 0 to 3 by position, each with display text; DoNothing is
 * 0 and is therefore the enum's default value.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Resources
{
	public enum EmptyFolderOption
	{
		[Description("Do not remove empty Resource Subfolders")]
		DoNothing,

		[Description("Remove only Resource subfolders made empty during this operation")]
		DeleteCurrentOperationOnly,

		[Description("Remove all empty Resource subfolders")]
		DeleteAllEmptyFolders,

		[Description("Hide empty Resource subfolders")]
		HideEmptySubfolders
	}
}
