/*
 * Declares copy, edit and view cost estimate privileges for group resources. The class names and
 * display names match those under quotation details, so only the namespace and the id tell them
 * apart.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Resources.GroupResource
{
	/// <summary>
	/// Importing this namespace together with the quotation details cost estimate namespace makes
	/// these class names ambiguous, so references must be qualified.
	/// </summary>
	[PrivilegeMetaData(_Id ,_Name )]
	public class CopyCostEstimatePrivilege : ProjectPrivilege
	{
		public CopyCostEstimatePrivilege()
		{
		}

		internal const string _Id = "{3FF6C2E6-CAB0-43EE-9C61-C2DBB2E9CDA2}";
		internal const string _Name = "Copy Cost Estimate";
	}
}

namespace Calretec.ExpertEstimation.Security.Resources.GroupResource
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class EditCostEstimatePrivilege : ProjectPrivilege
	{
		public EditCostEstimatePrivilege()
		{
		}

		internal const string _Id = "{673E27ED-49F4-448E-93AA-68CB059C4167}";
		internal const string _Name = "Edit Cost Estimate";
	}
}

namespace Calretec.ExpertEstimation.Security.Resources.GroupResource
{
	[PrivilegeMetaData(_Id ,_Name )]
	public class ViewCostEstimatePrivilege : ProjectPrivilege
	{
		public ViewCostEstimatePrivilege()
		{
		}

		internal const string _Id = "{CBE4173B-8365-4A03-A891-619268A1B936}";
		internal const string _Name = "View Cost Estimate";
	}
}
