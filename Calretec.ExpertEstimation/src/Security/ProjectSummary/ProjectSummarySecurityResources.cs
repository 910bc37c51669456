/*
 * Declares three ProjectPrivilege subclasses for the project summary area, one for editing and two
 * for viewing. Each pairs a fixed id string with a display name and passes both to its
 * PrivilegeMetaData attribute.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ProjectSummary
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditProjectSummaryPrivilege : ProjectPrivilege
	{
		public EditProjectSummaryPrivilege()
		{
		}

		internal const string _Id = "{9AF8D35A-DD63-4232-9E54-5BBF0865EDD3}";
		internal const string _Name = "Edit Project Summary";
	}
}

namespace Calretec.ExpertEstimation.Security.ProjectSummary
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewProjectSummaryPrivilege : ProjectPrivilege
	{
		/// <summary>
		/// The explicit base() call does the same as the empty constructors of the sibling classes,
		/// which call ProjectPrivilege's parameterless constructor implicitly.
		/// </summary>
		public ViewProjectSummaryPrivilege() : base()
		{
		}

		internal const string _Id = "{01026919-AD89-4FF1-8A33-2F5D34B3CCC0}";
		internal const string _Name = "View Project Summary";
	}
}

namespace Calretec.ExpertEstimation.Security.ProjectSummary
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewRiskAndOpportunitiesPrivilege : ProjectPrivilege
	{
		public ViewRiskAndOpportunitiesPrivilege()
		{
		}

		internal const string _Id = "{0445DB7B-4802-45D8-B4EA-43DBACB9928E}";
		internal const string _Name = "View Risk And Opportunities";
	}
}
