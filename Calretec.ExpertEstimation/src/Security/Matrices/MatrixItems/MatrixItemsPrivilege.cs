using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Matrices.MatrixItems
{
    /// <summary>
    /// Privilege that determines if the user can add a Matrix Item
    /// </summary>
    [PrivilegeMetaData("{C7151A6E-F2DF-4357-AD02-97E1DA19BAE3}",
        "Add Matrix Item")]
    public class AddMatrixItemPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can add new Matrix items
    /// </summary>
    [PrivilegeMetaData("{18ECB4B3-C22A-4316-9A06-C72556A9866E}",
        "Add Matrix Items")]
    public class AddMatrixItemsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can copy Matrix items
    /// </summary>
    [PrivilegeMetaData("{FA00C319-E01F-403B-9C95-C57F2EF783CD}",
       "Copy Matrix Items")]
    public class CopyMatrixItemsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit a Matrix Item
    /// </summary>
    [PrivilegeMetaData("{B60A44B0-87AC-488E-A796-DE7E69FAFD00}", "Edit Matrix Item")]
    public class EditMatrixItemPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can export Matrix Items to Excel.
    /// </summary>
    [PrivilegeMetaData("{A53CF39B-A0A8-490E-B16F-A3339283EAA1}", "Export To Excel")]
    public class ExportToExcelPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can redo actions on the Matrix Items view. It has the
    /// same display name as the other Redo rights, so the identifier tells them apart.
    /// </summary>
    [PrivilegeMetaData("{FE54EB0A-FBF1-4CC9-A110-BF4C64475D34}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can remove Matrix items
    /// </summary>
    [PrivilegeMetaData("{C6A5A481-E8DE-4942-975B-4658FDC936C5}",
       "Remove Matrix Items")]
    public class RemoveMatrixItemsPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can undo actions on the Matrix Items view.
    /// </summary>
    [PrivilegeMetaData("{1B5802DA-E027-43E6-892F-A5C06D7EF57E}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can update data in a Matrix Attribute
    /// </summary>
    [PrivilegeMetaData("{CC8DD1C4-9A66-4C39-8748-4563049F3E45}",
        "Update Matrix Attribute")]
    public class UpdateMatrixAttributePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can access the Matrix Items.
    /// </summary>
    [PrivilegeMetaData("{D66A099F-4BE9-46C6-AB17-5B313D63F891}", "View Matrix Items")]
    public class ViewMatrixItemsPrivilege : ProjectPrivilege
    {
    }
}
