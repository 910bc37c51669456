/*
 * Project privilege for viewing take-off set attributes, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetAttributes
{
    [PrivilegeMetaData("{E0E8B38F-5DC6-44E3-BD21-81BE3C41D99F}", "View Take Off Set Attributes")]
    public class ViewTakeOffSetAttributesPrivilege : ProjectPrivilege
    {
    }
}
