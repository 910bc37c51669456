/*
 * Declares three project-level privileges for the cost estimate under quotation details: copy,
 * edit and view. The same class names and display names appear in the Resources.GroupResource
 * namespace, where they carry different ids.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails.CostEstimate
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class CopyCostEstimatePrivilege : ProjectPrivilege
	{
		public CopyCostEstimatePrivilege()
		{
		}

		internal const string _Id = "{20FF31BA-74A9-4E11-BD2E-2535D3F34EA2}";
		internal const string _Name = "Copy Cost Estimate";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails.CostEstimate
{
	/// <summary>
	/// The spacing of the arguments differs from the other attributes in the file, but it passes
	/// the same two constants in the same order.
	/// </summary>
	[PrivilegeMetaData(_Id, _Name)]
	public class EditCostEstimatePrivilege : ProjectPrivilege
	{
		public EditCostEstimatePrivilege()
		{
		}

		internal const string _Id = "{DD92193F-C429-49A7-BCE3-FCB946192450}";
		internal const string _Name = "Edit Cost Estimate";
	}
}

namespace Calretec.ExpertEstimation.Security.QuotationComparisons.QuotationComparisonDetails.QuotationDetails.CostEstimate
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewCostEstimatePrivilege : ProjectPrivilege
	{
		public ViewCostEstimatePrivilege()
		{
		}

		internal const string _Id = "{71E7A94F-A5C6-4B1E-AB23-1F3E59529C03}";
		internal const string _Name = "View Cost Estimate";
	}
}
