/*
 * Declares the privilege for viewing the submission schedule report, with its id and display name
 * as internal constants.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.Submission
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewSubmissionSchedulePrivilege : ProjectPrivilege
	{
		public ViewSubmissionSchedulePrivilege()
		{
		}

		internal const string _Id = "{62877234-7759-4E5E-B502-29A83BB93422}";
		internal const string _Name = "View Submission Schedule";
	}
}
