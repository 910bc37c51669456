/*
 * Undo privilege for take-off sets, with its own GUID among same-named classes.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{3900215C-1272-4A5E-98C0-BBB6C9FCAC33}", "Undo Action")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }
}
