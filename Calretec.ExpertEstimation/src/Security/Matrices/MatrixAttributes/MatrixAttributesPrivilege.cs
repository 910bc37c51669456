using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Matrices.MatrixAttributes
{
    /// <summary>
    /// Privilege that determines if the user can copy Matrix Attributes
    /// </summary>
    [PrivilegeMetaData("{8D2ACC3A-1BB1-47DC-A2CA-EE7E04147A2B}", "Copy Matrix Attributes")]
    public class CopyMatrixAttributesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Matrix Attributes
    /// </summary>
    [PrivilegeMetaData("{F9E4C97C-637D-4EF5-97C8-38198A2A684D}", "Edit Matrix Attributes")]
    public class EditMatrixAttributesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can view Matrix Attributes
    /// </summary>
    [PrivilegeMetaData("{B491D60D-75C1-40A8-BD44-02493AA39A83}", "View Matrix Attributes")]
    public class ViewMatrixAttributesPrivilege : ProjectPrivilege
    {
    }
}
