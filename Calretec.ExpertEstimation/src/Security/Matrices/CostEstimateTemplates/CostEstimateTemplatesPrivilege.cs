/*
 * Declares the empty ProjectPrivilege subclasses for cost estimate templates. Each type is defined
 * solely by its class name and by the GUID string and display name in its PrivilegeMetaData
 * attribute.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Matrices.CostEstimateTemplates
{
    /// <summary>
    /// Privilege that determines if the user can copy cost estimate template to other project
    /// </summary>
    [PrivilegeMetaData("{8A1A15E3-1F59-4255-8134-CB5A94260FBF}", "Copy Cost Estimate Templates")]
    public class CopyCostEstimateTemplatesPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("AA079059-8F71-47BA-BA32-F3AADB74E9E0", "Edit Cost Estimate Templates")]
    public class EditCostEstimateTemplatesPrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{BD8CEBB3-1ADF-4C3E-A1BE-ABF285373C2F}", "Paste Cost Estimate")]
    public class PasteCostEstimatePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// This PastePrivilege is a separate type from the PastePrivilege classes in the Metrics,
    /// Matrices.Matrices and OverheadCostSchedule namespaces, and it carries its own GUID string.
    /// </summary>
    [PrivilegeMetaData("{D9CEB755-B712-49B7-9B34-AA8AA31C714D}", "Paste")]
    public class PastePrivilege : ProjectPrivilege
    {
    }

    [PrivilegeMetaData("{9DF6CCF1-A69B-4DA7-90EB-FFFDB2F1183A}", "View Cost Estimate Template")]
    public class ViewCostEstimateTemplatesPrivilege : ProjectPrivilege
    {
    }
}
