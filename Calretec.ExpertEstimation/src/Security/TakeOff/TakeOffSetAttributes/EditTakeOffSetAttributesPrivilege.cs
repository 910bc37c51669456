/*
 * Project privilege for editing take-off set attributes, registered under its own fixed GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetAttributes
{
    [PrivilegeMetaData("{781206BA-4872-4896-9628-51F88E359FCC}", "Edit Take Off Set Attributes")]
    public class EditTakeOffSetAttributesPrivilege : ProjectPrivilege
    {
    }
}
