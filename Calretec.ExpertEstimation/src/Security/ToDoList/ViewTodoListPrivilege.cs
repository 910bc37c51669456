/*
 * Project privilege for viewing the to-do list, registered under its fixed GUID.
 */
using System.Collections.Generic;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ToDoList
{
    [PrivilegeMetaData("{4D60DD37-AB6B-4D2A-AA96-5B255BA60943}", "View To Do List")]
    public class ViewTodoListPrivilege : ProjectPrivilege
    {
    }
}
