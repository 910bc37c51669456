using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.CodeSets.Codes
{
    /// <summary>
    /// Privilege that determines if the user can add Code (Codes).
    /// </summary>
    [PrivilegeMetaData("{6515E9F5-23DE-4FF4-BB3E-8BE5A6B28B67}", "Add Code")]
    public class AddCodePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can paste (Codes).
    /// </summary>
    [PrivilegeMetaData("{0AD5D8E3-F9A3-41E0-88BB-76EC8927A05C}", "Paste")]
    public class PastePrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can redo (Codes).
    /// </summary>
    [PrivilegeMetaData("{50603FFE-7F46-4EC7-BE78-D1C89D219E8B}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can refresh Codes (Codes).
    /// </summary>
    [PrivilegeMetaData("{CBA15ED3-EE64-4E1D-8345-4566F93A45EC}", "Refresh Codes")]
    public class RefreshCodesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can remove Codes (Codes).
    /// </summary>
    [PrivilegeMetaData("{C62C6A95-952F-45E4-81E9-4AF94A09AA61}", "Remove Codes")]
    public class RemoveCodesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can undo (Codes).
    /// </summary>
    [PrivilegeMetaData("{63A4B6DB-296B-4DBE-A976-E86C547089C2}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }
}
