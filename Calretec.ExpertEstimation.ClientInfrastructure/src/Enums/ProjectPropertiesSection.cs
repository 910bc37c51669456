using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums
{
    /// <summary>
    /// The sections of the project properties screen. Spreads and ProjectWorkflow are other names
    /// of Spreading and Workflow (the out-of-date checks name one, the section models the other).
    /// </summary>
    public enum ProjectPropertiesSection
    {
        ProjectDetails,
        ProjectDates,
        ProjectCurrencies,
        ProjectCalculationSettings,
        Display,
        Resources,
        Schedules,
        [Description("Spreads")]
        Spreading,
        [Description("Spreads")]
        Spreads = Spreading,
        CashFlow,
        [Description("Tax Information")]
        TaxInformation,
        [Description("Terms and Conditions")]
        TermsAndConditions,
        Workflow,
        ProjectWorkflow = Workflow,
        ProjectMessages,
        LinkedProjects,
        OpeningNote
    }
}
