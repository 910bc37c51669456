/*
 * Project privilege for adding a take-off attribute, registered under its own fixed GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetAttributes
{
    [PrivilegeMetaData("{0D1A7251-E796-494C-BF52-F25D84DE186C}", "Add Take Off Attribute")]
    public class AddTakeOffAttributePrivilege : ProjectPrivilege
    {
    }
}
