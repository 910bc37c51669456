/*
 * Undo privilege for take-off calculations, with its own GUID among same-named classes.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{785B2471-6CEB-43AD-A137-04FFE7F4184F}", "Undo")]
    public class UndoPrivilege : ProjectPrivilege
    {
    }
}
