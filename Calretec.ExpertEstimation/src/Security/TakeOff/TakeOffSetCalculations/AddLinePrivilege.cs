/*
 * Project privilege for adding a take-off calculation line, keyed by GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{E095EA85-6276-4EDF-9F17-AD67AC1081A6}", "Add Line")]
    public class AddLinePrivilege : ProjectPrivilege
    {
    }
}
