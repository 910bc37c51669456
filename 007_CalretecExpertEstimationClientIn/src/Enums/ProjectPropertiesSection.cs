namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums
{
    /// <summary>
    /// The sections of the project properties screen.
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
        Spreading,
        Spreads,
        CashFlow,
        TaxInformation,
        TermsAndConditions,
        Workflow,
        ProjectWorkflow,
        ProjectMessages,
        LinkedProjects,
        OpeningNote
    }
}
