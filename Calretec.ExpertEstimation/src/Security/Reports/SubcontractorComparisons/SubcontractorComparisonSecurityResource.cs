/*
 * Declares three project-level privileges for subcontractor comparison views: the comparisons
 * list, the subcontractor details of a comparison, and the comparison details.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.SubcontractorComparisons
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewSubcontractorComparisonsPrivilege : ProjectPrivilege
	{
		public ViewSubcontractorComparisonsPrivilege()
		{
		}

		internal const string _Id = "{E428A49D-B65C-494C-BF47-96A7E59471DE}";
		internal const string _Name = "View Subcontractor Comparisons";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.SubcontractorComparisons
{
	/// <summary>
	/// Its display name matches the class name exactly, apart from the Privilege suffix.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewSubcontractorComparisonSubcontractorDetailsPrivilege : ProjectPrivilege
	{
		public ViewSubcontractorComparisonSubcontractorDetailsPrivilege()
		{
		}

		internal const string _Id = "{EE523F5F-37A1-455C-BED9-B0E3A92134D5}";
		internal const string _Name = "View Subcontractor Comparison Subcontractor Details";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.SubcontractorComparisons
{
	/// <summary>
	/// The class name says Subcontractors, but the display name says Subcontractor Comparison
	/// Details. Match this privilege by its name string and id, not by the type name.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewSubcontractorsPrivilege : ProjectPrivilege
	{
		public ViewSubcontractorsPrivilege()
		{
		}

		internal const string _Id = "{C4FD68CA-C88D-408C-B0C2-92CF74BEFC55}";
		internal const string _Name = "View Subcontractor Comparison Details";
	}
}
