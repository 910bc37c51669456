namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// This interface is known to be implemented only by ITemplateCalendarCalculationResult, however they were
    /// split off for the benefit of ExplicitFields.Generate (in GeneratedCodeHelpers)
    /// </summary>
    public interface ITemplateCalendarCalculatedTotals
    {
        /// <summary>
        /// Calendar totals kept apart from the result interface so that generated field code can
        /// target them alone. The working figures are counted in days and weeks, and each has a
        /// cycle counterpart.
        /// </summary>
        decimal Total { get; set; }
        decimal TotalEquivalentOrdinaryHours { get; set; }
        decimal TotalOrdinaryHours { get; set; }
        decimal WorkingDays { get; set; }
        decimal CycleDays { get; set; }
        decimal WorkingWeeks { get; set; }
        decimal CycleWeeks { get; set; }
    }
}
