/*
 * Project privilege for removing a to-do item, keyed by its GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ToDoList
{
    [PrivilegeMetaData("{D93AFEF3-E026-4C5E-9DBE-F2D1376DDF31}", "Remove To Do Item")]
    public class RemoveTodoItemPrivilege : ProjectPrivilege
    {
    }
}
