/*
 * Declares four project-level report privileges: currency summary, project analysis, project
 * summary, and risk and opportunities. Each pairs an id with a display name through
 * PrivilegeMetaData and adds nothing else.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.Project
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewCurrencySummaryReportPrivilege : ProjectPrivilege
	{
		public ViewCurrencySummaryReportPrivilege()
		{
		}

		internal const string _Id = "{96C37F7E-1A88-455E-883B-144872BE2710}";
		internal const string _Name = "View Currency Summary Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Project
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewProjectAnalysisReportPrivilege : ProjectPrivilege
	{
		public ViewProjectAnalysisReportPrivilege()
		{
		}

		internal const string _Id = "{BC8EE24E-6139-494C-8928-E3351C2BC5E3}";
		/// <summary>
		/// The display name drops the word "Report" that the class name carries.
		/// </summary>
		internal const string _Name = "View Project Analysis";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Project
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewProjectSummaryReportPrivilege : ProjectPrivilege
	{
		public ViewProjectSummaryReportPrivilege()
		{
		}

		/// <summary>
		/// Separate from ViewProjectSummaryPrivilege in the ProjectSummary namespace, which has its
		/// own id.
		/// </summary>
		internal const string _Id = "{69E1C91D-7504-4674-903D-57215EBA804B}";
		internal const string _Name = "View Project Summary Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Project
{
	/// <summary>
	/// Distinct from ViewRiskAndOpportunitiesPrivilege in the ProjectSummary namespace, which has
	/// its own id. This one covers the report.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewRiskAndOpportunitiesReportPrivilege : ProjectPrivilege
	{
		public ViewRiskAndOpportunitiesReportPrivilege()
		{
		}

		internal const string _Id = "DED31A39-CE4B-4B21-B576-2627D5139198";
		internal const string _Name = "View Risk and Opportunities Report";
	}
}
