/*
 * Project privilege for copying take-off set attributes, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetAttributes
{
    [PrivilegeMetaData("{1DD07C60-C11D-4FA4-B0E7-8A68FC872AD2}", "Copy Take Off Set Attributes")]
    public class CopyTakeOffAttributesPrivilege : ProjectPrivilege
    {
    }
}
