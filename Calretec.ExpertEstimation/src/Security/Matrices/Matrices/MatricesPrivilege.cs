using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Matrices.Matrices
{
    /// <summary>
    /// Privilege that determines if the user can add a Matrix
    /// </summary>
    [PrivilegeMetaData("{6A75B6F9-495B-4F94-8D69-981EA0789354}", "Add Matrix")]
    public class AddMatrixPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can copy Matrices
    /// </summary>
    [PrivilegeMetaData("{E84854FA-B9DF-4EA7-91C0-B81F2A3D8727}", "Copy Matrices")]
    public class CopyMatricesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit a Matrix
    /// </summary>
    [PrivilegeMetaData("{BAB8E4ED-5052-4251-AD3E-17CD03E1662D}", "Edit Matrix")]
    public class EditMatrixPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can paste on the Matrices. It shares its class and
    /// display name with other areas, and only the namespace and identifier distinguish it.
    /// </summary>
    [PrivilegeMetaData("{BA8E569E-CA6E-43E1-998A-C6055D05E991}", "Paste")]
    public class PastePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can redo actions on the Matrices, separate from the
    /// Matrix Items redo right.
    /// </summary>
    [PrivilegeMetaData("{A0224D9B-000A-4D1C-A38F-C85086EA83DD}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can remove a Matrix
    /// </summary>
    [PrivilegeMetaData("{F5FAAD09-5A34-4B43-8234-4A13628CC203}", "Remove Matrix")]
    public class RemoveMatrixPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can undo actions on the Matrices.
    /// </summary>
    [PrivilegeMetaData("{E9E1DB36-C15B-4BAE-9DBC-C68D3BB2DF58}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can access the Matrices.
    /// </summary>
    [PrivilegeMetaData("{56EF577D-6717-4FDF-9C62-507C11AD55CB}", "View Matrices")]
    public class ViewMatricesPrivilege : ProjectPrivilege
    {
    }
}
