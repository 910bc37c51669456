/*
 * Declares the single project-level privilege for copying the quotation results analysis, with its
 * id and name kept as internal constants for the attribute.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationResultsAnalysis
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class CopyQuotationResultsAnalysisPrivilege : ProjectPrivilege
	{
		public CopyQuotationResultsAnalysisPrivilege() : base()
		{
		}

		internal const string _Id = "{B8637A12-B79D-4102-A51D-960AB487DBE5}";
		internal const string _Name = "Copy Quotation Results Analysis";
	}
}
