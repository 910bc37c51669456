using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Matrices.CostEstimate
{
    /// <summary>
    /// Privilege that determines if the user can copy cost estimate to other project
    /// </summary>
    [PrivilegeMetaData("{A54F2DC5-4E03-45BD-9154-5F9D36D2C01F}", "Copy Cost Estimate")]
    public class CopyCostEstimatePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit the cost estimate under Matrices. It is
    /// distinct from the Overhead Cost Schedule right of the same name.
    /// </summary>
    [PrivilegeMetaData("{A05AB4D9-2047-4CDB-B41B-3A1CBAC029BA}", "Edit Cost Estimate")]
    public class EditCostEstimatePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can view the cost estimate under Matrices. It is
    /// distinct from the Overhead Cost Schedule right of the same name.
    /// </summary>
    [PrivilegeMetaData("{4639C64A-7DFD-4DC6-AC3E-680FBA224CB6}", "View Cost Estimate")]
    public class ViewCostEstimatePrivilege : ProjectPrivilege
    {
    }
}
