/*
 * Declares the code allocation report view privilege, with its id and name given inline to the
 * attribute and the class sealed.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Reports.CodeAllocation
{
	[PrivilegeMetaData("{2236fd45-0cfb-4330-9ce1-57ba39e44002}", "View Code Allocation Reports")]
	public sealed class ViewCodeAllocationsReportPrivilege: ProjectPrivilege
	{
		public ViewCodeAllocationsReportPrivilege()
		{
		}
	}
}
