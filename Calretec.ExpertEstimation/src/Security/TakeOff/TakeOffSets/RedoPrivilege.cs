/*
 * Redo privilege for take-off sets, with its own GUID among same-named classes.
 */
using System;

using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSets
{
    [PrivilegeMetaData("{3AA0BC25-9F79-4D24-BECD-3025D92211CB}", "Redo Action")]
    public class RedoPrivilege : ProjectPrivilege
    {
    }
}
