/*
 * Project privilege for editing the to-do list, registered under its fixed GUID.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ToDoList
{
    [PrivilegeMetaData("{1C6E79A2-6A75-40F3-9531-765FDB6F4D0B}", "Edit To Do List")]
    public class EditTodoListPrivilege : ProjectPrivilege
    {
    }
}
