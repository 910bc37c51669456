/*
 * Declares three project-level privileges for the spread reports: allocations, nominations and
 * results.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.Spread
{
	/// <summary>
	/// The three attributes in this file differ only in spacing around the comma. Each passes the
	/// same two constants, id first.
	/// </summary>
	[PrivilegeMetaData(_Id , _Name)]
	public class ViewSpreadAllocationsReportPrivilege : ProjectPrivilege
	{
		public ViewSpreadAllocationsReportPrivilege()
		{
		}

		internal const string _Id = "{E9ADB2CA-7B12-4D87-8F25-7F054621D860}";
		internal const string _Name = "View Spread Allocations Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Spread
{
	[PrivilegeMetaData(_Id,_Name)]
	public class ViewSpreadNominationsReportPrivilege : ProjectPrivilege
	{
		public ViewSpreadNominationsReportPrivilege()
		{
		}

		internal const string _Id = "{CBDADAA5-C8BC-4F2A-A75D-14AB567C353C}";
		internal const string _Name = "View Spread Nominations Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Spread
{
	/// <summary>
	/// Each of the three spread report privileges carries a distinct id, so none stands in for
	/// another.
	/// </summary>
	[PrivilegeMetaData(_Id, _Name)]
	public class ViewSpreadResultsReportPrivilege : ProjectPrivilege
	{
		public ViewSpreadResultsReportPrivilege()
		{
		}

		internal const string _Id = "{906DBD7E-B6CB-4B27-A20D-795D7847E0EE}";
		internal const string _Name = "View Spread Results Report";
	}
}
