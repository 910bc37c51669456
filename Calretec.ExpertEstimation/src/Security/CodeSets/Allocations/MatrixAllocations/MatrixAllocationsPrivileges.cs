using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CodeSets.Allocations.MatrixAllocations
{
    /// <summary>
    /// Privilege that determines if the user can copy Matrix Template Allocations (Matrix Allocations).
    /// </summary>
    [PrivilegeMetaData("{D1D1188E-3645-415A-A4B4-3CF697C6BA07}", "Copy Matrix Template Allocations")]
    public class CopyMatrixTemplateAllocationsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can copy Matrix Template Cost Estimate Allocations (Matrix Allocations).
    /// </summary>
    [PrivilegeMetaData("{23AAB845-9833-4612-8357-909D4AFA9C3B}", "Copy Matrix Template Cost Estimate Allocations")]
    public class CopyMatrixTemplateCostEstimateAllocationsPrivilege : ProjectPrivilege
    {
    }
}
