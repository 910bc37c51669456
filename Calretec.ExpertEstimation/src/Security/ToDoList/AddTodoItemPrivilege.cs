/*
 * Project privilege for adding a to-do item, keyed by its GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ToDoList
{
    [PrivilegeMetaData("{D6B50C85-07E3-44E3-A45E-32473A512384}", "Add To Do Item")]
    public class AddTodoItemPrivilege : ProjectPrivilege
    {
    }
}
