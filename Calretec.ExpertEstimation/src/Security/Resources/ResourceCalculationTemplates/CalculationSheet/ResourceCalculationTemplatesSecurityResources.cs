/*
 * Declares three project-level privileges for the resource calculation sheet: removing lines,
 * undoing and viewing the sheet.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.CalculationSheet
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class RemoveLinesPrivilege : ProjectPrivilege
	{
		public RemoveLinesPrivilege()
		{
		}

		/// <summary>
		/// Removing lines is the only editing action given its own privilege in this file.
		/// </summary>
		internal const string _Id = "{5BFDF71B-35B2-4BE7-8ABA-25C560ECAFA8}";
		internal const string _Name = "Remove Lines";
	}
}

namespace Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.CalculationSheet
{
	/// <summary>
	/// The third UndoPrivilege in this document, with its own id. Because the class name is shared,
	/// callers must pick the right namespace.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class UndoPrivilege : ProjectPrivilege
	{
		public UndoPrivilege()
		{
		}

		internal const string _Id = "{AB25C9F7-71D0-49D8-8551-969407D2550C}";
		internal const string _Name = "Undo";
	}
}

namespace Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.CalculationSheet
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewResourceCalculationSheetPrivilege : ProjectPrivilege
	{
		public ViewResourceCalculationSheetPrivilege()
		{
		}

		internal const string _Id = "{C57A46C6-6CDD-4A60-A943-28EC90BFA721}";
		internal const string _Name = "View Resource Calculation Sheet";
	}
}
