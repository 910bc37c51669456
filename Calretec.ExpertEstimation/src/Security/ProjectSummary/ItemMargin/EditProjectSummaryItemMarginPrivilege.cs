/*
 * Declares one project-level privilege for editing item margins in the project summary, identified
 * by an id constant and a display name.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ProjectSummary.ItemMargin
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditProjectSummaryItemMarginPrivilege : ProjectPrivilege
	{
		public EditProjectSummaryItemMarginPrivilege()
		{
		}

		internal const string _Id = "{F9B3983E-A06C-45D0-96A7-20A5E8FEDD12}";
		internal const string _Name = "Edit Project Summary Item Margin";
	}
}
