/*
 * Declares two project-level privileges for removing and saving report configurations, each with
 * its own id and display name passed to PrivilegeMetaData.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.ReportConfigurations
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class RemoveReportConfigurationPrivilege : ProjectPrivilege
	{
		public RemoveReportConfigurationPrivilege()
		{
		}

		internal const string _Id = "{2DCBBD7D-2F51-44FC-BB2F-FA3E033FF2D5}";
		internal const string _Name = "Remove Report Configuration";
	}
}

namespace Calretec.ExpertEstimation.Security.Reports.ReportConfigurations
{
	/// <summary>
	/// Save and remove are independent entries, so holding one says nothing about the other.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class SaveReportConfigurationPrivilege : ProjectPrivilege
	{
		public SaveReportConfigurationPrivilege()
		{
		}

		internal const string _Id = "{F38C1839-90B8-46F0-9472-CA7541DF5616}";
		internal const string _Name = "Save Report Configuration";
	}
}
