using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ItemNotes
{
    /// <summary>
    /// Privilege that determines if the user can remove Item Note (Item Notes).
    /// </summary>
    [PrivilegeMetaData("{EFCF6E7B-D542-4116-B24A-D16D23B3942A}", "Remove Item Note")]
    public class RemoveItemNotePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can undo (Item Notes).
    /// </summary>
    [PrivilegeMetaData("{F50796C3-71EA-4775-AEE0-3A8290CC8F74}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }
}
