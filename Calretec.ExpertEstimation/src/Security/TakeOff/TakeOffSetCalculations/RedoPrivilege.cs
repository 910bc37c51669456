/*
 * Redo privilege for take-off calculations, with its own GUID among same-named classes.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations

{
    [PrivilegeMetaData("{B265A70E-320A-4E86-AA17-694F275F4302}", "Redo")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }
}
