using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Security.Resources.ResourceCalculationTemplates.PenaltyClassifications
{
    /// <summary>
    /// Privilege that determines if the user can copy Resource Calculation Sheet Penalty Rates (Penalty Classifications).
    /// </summary>
    [PrivilegeMetaData("{9AB0F07F-822E-486D-ADC4-4919EEBA41E6}", "Copy Resource Calculation Sheet Penalty Rates")]
    public class CopyResourceCalculationSheetPenaltyRatesPrivilege : ProjectPrivilege
    {
    }

    /// <summary>
    /// Privilege that determines if the user can edit Resource Calculation Sheet Penalty Rates (Penalty Classifications).
    /// </summary>
    [PrivilegeMetaData("{3585BDB7-48CE-42B1-A4A3-AEE667804452}", "Edit Resource Calculation Sheet Penalty Rates")]
    public class EditResourceCalculationSheetPenaltyRatesPrivilege : ProjectPrivilege
    {
    }
}
