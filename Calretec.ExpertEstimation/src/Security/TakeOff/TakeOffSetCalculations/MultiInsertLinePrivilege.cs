/*
 * Project privilege for inserting several take-off calculation lines at once, keyed by GUID.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{67D77EB3-8AF7-416A-B7F0-66434F5314D3}", "Insert Multiple Lines")]
    public class MultiInsertLinePrivilege : ProjectPrivilege
    {
    }
}
