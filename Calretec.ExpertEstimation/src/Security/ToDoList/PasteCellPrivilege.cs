/*
 * Paste-cell privilege for the to-do list, distinct by GUID from others.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.ToDoList
{
    [PrivilegeMetaData("{06900EA6-5ECE-48A2-B4F4-8E345DF29D13}", "Paste Cell")]
    public class PasteCellPrivilege : ProjectPrivilege
    {
    }
}
