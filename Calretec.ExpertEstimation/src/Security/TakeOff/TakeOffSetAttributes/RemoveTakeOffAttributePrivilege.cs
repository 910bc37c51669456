/*
 * Project privilege for removing a take-off attribute, registered under its own fixed GUID.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetAttributes
{
    [PrivilegeMetaData("{3824B81C-61D3-4C7E-9C03-5B2BAE84C613}", "Remove Take Off Attribute")]
    public class RemoveTakeOffAttributePrivilege : ProjectPrivilege
    {
    }
}
