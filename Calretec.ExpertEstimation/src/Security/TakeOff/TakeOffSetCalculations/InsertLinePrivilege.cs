/*
 * Project privilege for inserting a take-off calculation line, keyed by GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{F6E29C02-14C8-4A1A-9591-1C623331761D}", "Insert Line")]
    public class InsertLinePrivilege : ProjectPrivilege
    {
    }
}
