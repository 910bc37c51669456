/*
 * Project privilege for copying to-do items, keyed by its fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ToDoList
{
    [PrivilegeMetaData("{F54F6B12-ACFA-4791-934A-139C6C87591C}", "Copy To Do Items")]
    public class CopyTodoItemPrivilege : ProjectPrivilege
    {
    }
}
