/*
 * Paste-cell privilege for take-off calculations, distinct by GUID from the to-do one.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{1BF0A4AA-7431-45A7-B9F8-E118D58F98B8}", "Paste Cell")]
    public class PasteCellPrivilege : ProjectPrivilege
    {
    }
}
