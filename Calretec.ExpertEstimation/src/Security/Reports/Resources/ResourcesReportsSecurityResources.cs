/*
 * Declares three project-level privileges for viewing resource reports: group resources, resources
 * and resource usages.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.Resources
{
	/// <summary>
	/// Each class is an empty ProjectPrivilege subclass. The constants below it are its only data,
	/// and the attribute reads them by their unqualified names.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewGroupResourcesReportPrivilege : ProjectPrivilege
	{
		public ViewGroupResourcesReportPrivilege()
		{
		}

		internal const string _Id = "{2BED3F94-50C3-43A2-9020-82B43D693946}";
		internal const string _Name = "View Group Resources Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Resources
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewResourcesReportPrivilege : ProjectPrivilege
	{
		public ViewResourcesReportPrivilege()
		{
		}

		internal const string _Id = "{E61A7002-B265-4C14-BF7B-797E6FBF23FC}";
		internal const string _Name = "View Resources Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Resources
{
	/// <summary>
	/// Resource usages is a separate report privilege from the plain resources report declared
	/// above it.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewResourceUsagesReportPrivilege : ProjectPrivilege
	{
		public ViewResourceUsagesReportPrivilege()
		{
		}

		internal const string _Id = "{10EE2E5E-C8E0-468D-8C5E-51CA5A5BF3EA}";
		internal const string _Name = "View Resource Usages Report";
	}
}
