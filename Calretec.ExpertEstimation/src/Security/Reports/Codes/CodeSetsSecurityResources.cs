/*
 * Declares three project-level privileges for viewing code set reports: item summary, resources
 * and values. Each is a constructor-only subclass of ProjectPrivilege whose identity comes from
 * the id and name constants handed to PrivilegeMetaData.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.Codes
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewCodeSetItemSummaryReportPrivilege : ProjectPrivilege
	{
		public ViewCodeSetItemSummaryReportPrivilege()
		{
		}

		/// <summary>
		/// Because the value is const, it is embedded in the attribute metadata at compile time and
		/// cannot be changed at run time.
		/// </summary>
		internal const string _Id = "{8F6D9910-17E3-4602-8A6B-810220EDDE81}";
		internal const string _Name = "View Code Set Item Summary Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Codes
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewCodeSetResourcesReportPrivilege : ProjectPrivilege
	{
		public ViewCodeSetResourcesReportPrivilege()
		{
		}

		internal const string _Id = "{462E4718-F62D-4E6B-81FF-DBAAC3777935}";
		internal const string _Name = "View Code Set Resources Report";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.Codes
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewCodeSetValuesReportPrivilege : ProjectPrivilege
	{
		public ViewCodeSetValuesReportPrivilege()
		{
		}

		internal const string _Id = "{D18A7104-F69F-4506-A292-A6CEB023D2AC}";
		internal const string _Name = "View Code Set Values Report";
	}
}
