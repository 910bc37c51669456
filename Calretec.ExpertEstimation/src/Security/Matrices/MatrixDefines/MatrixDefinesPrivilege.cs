using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Matrices.MatrixDefines
{
    /// <summary>
    /// Privilege that determines if the user can copy Matrix Defines
    /// </summary>
    [PrivilegeMetaData("{9DEB443F-52C6-45C6-911F-D34563954646}", "Copy Matrix Defines")]
    public class CopyMatrixDefinesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Matrix Defines.
    /// </summary>
    [PrivilegeMetaData("{9FA357E7-6F9A-40E6-A465-4189774EDC8E}", "Edit Matrix Defines")]
    public class EditMatrixDefinesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can view Matrix Defines
    /// </summary>
    [PrivilegeMetaData("{004BB8C8-FB0E-4CA3-B8BC-E94D3D7A715E}", "View Matrix Defines")]
    public class ViewMatrixDefinesPrivilege : ProjectPrivilege
    {
    }
}
