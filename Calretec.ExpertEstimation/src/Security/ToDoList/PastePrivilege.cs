/*
 * Paste privilege for the to-do list, distinct by GUID from others.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ToDoList
{
    [PrivilegeMetaData("{0AA62B91-814B-49A0-A791-6870329876C0}", "Paste")]
    public class PastePrivilege : ProjectPrivilege
    {
    }
}
