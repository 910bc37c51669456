/*
 * Declares five project-level privileges for cost schedule reports: direct and overhead costs,
 * each as estimates and as a summary, plus the item resource unit analysis. Every class repeats
 * one pattern: a parameterless constructor, and id and name constants passed to PrivilegeMetaData.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.CostSchedule
{
	/// <summary>
	/// Direct and overhead reports each come as an estimates privilege and a summary privilege with
	/// separate ids. Access to one view of a cost type is therefore declared independently of the
	/// other.
	/// </summary>
	[PrivilegeMetaData(_Id, _Name)]
	public class ViewDirectCostEstimatesReportPrivilege : ProjectPrivilege
	{
		public ViewDirectCostEstimatesReportPrivilege()
		{
		}

		internal const string _Id = "{E0AD47F0-7DFB-417E-B443-2416B4C7EAB1}";
		internal const string _Name = "View Direct Cost Estimates Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.CostSchedule
{
	[PrivilegeMetaData(_Id, _Name)]
	public class ViewDirectCostSummaryReportPrivilege : ProjectPrivilege
	{
		public ViewDirectCostSummaryReportPrivilege()
		{
		}

		internal const string _Id = "{8A9DCEB1-ED90-4B70-8D8A-DAFA82996E7C}";
		internal const string _Name = "View Direct Cost Summary Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.CostSchedule
{
	/// <summary>
	/// The only report in this file that is not split into direct and overhead cost.
	/// </summary>
	[PrivilegeMetaData(_Id, _Name)]
	public class ViewItemResourceUnitAnalysisReportPrivilege : ProjectPrivilege
	{
		public ViewItemResourceUnitAnalysisReportPrivilege()
		{
		}

		internal const string _Id = "{4F13E25E-150E-43D7-9EB0-EBAAB74D188E}";
		internal const string _Name = "View Item Resource Unit Analysis Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.CostSchedule
{
	[PrivilegeMetaData(_Id, _Name)]
	public class ViewOverheadCostEstimatesReportPrivilege : ProjectPrivilege
	{
		public ViewOverheadCostEstimatesReportPrivilege()
		{
		}

		internal const string _Id = "{C09B31F3-A33E-49CD-876E-FA4F285C0F59}";
		internal const string _Name = "View Overhead Cost Estimates Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.CostSchedule
{
	[PrivilegeMetaData(_Id, _Name)]
	public class ViewOverheadCostSummaryReportPrivilege : ProjectPrivilege
	{
		public ViewOverheadCostSummaryReportPrivilege()
		{
		}

		internal const string _Id = "{0050E6A6-7AD6-4D01-8658-889DFC853290}";
		internal const string _Name = "View Overhead Cost Summary Report";
	}
}
