/*
 * Declares the privilege for viewing the metric report, whose display name adds "Summary" beyond
 * the class name.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.Metrics
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewMetricReportPrivilege : ProjectPrivilege
	{
		public ViewMetricReportPrivilege()
		{
		}

		internal const string _Id = "{B632AA31-1123-4D67-914B-274DBF3758AF}";
		internal const string _Name = "View Metric Summary Report";
	}
}
