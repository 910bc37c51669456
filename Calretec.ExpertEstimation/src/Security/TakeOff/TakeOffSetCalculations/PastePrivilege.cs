/*
 * Paste privilege for take-off calculations, distinct by GUID from the to-do one.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.TakeOff.TakeOffSetCalculations
{
    [PrivilegeMetaData("{C3C7C0D4-B747-423A-AF90-6363D577ECBF}", "Paste")]
    public class PastePrivilege : ProjectPrivilege
    {
    }
}
