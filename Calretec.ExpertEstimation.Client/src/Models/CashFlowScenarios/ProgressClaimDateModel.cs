/*
 * Holds a custom progress claim date and its comment, and validates the date against every date in
 * its owning income options view model, so the duplicate check reads the owner's current list each
 * time it runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowScenarioOptions;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Models.CashFlowScenarios
{
    /// <summary>
    /// One custom progress claim date of a scenario's income options. A date that appears more than
    /// once in the owner's list is invalid.
    /// </summary>
    public class ProgressClaimDateModel : ValidatedModelBase, IValidatableObject
    {
        /// <summary>
        /// The list searched by Validate; when null, or when its ProgressClaimDates is null, no
        /// error is reported.
        /// </summary>
        private readonly ScenarioIncomeOptionsViewModel _owner;

        public ProgressClaimDateModel(ScenarioIncomeOptionsViewModel owner, DateTime date, string comment = null)
        {
            _owner = owner;
            Date = date;
            Comment = comment;
        }

        public DateTime Date { get; set; }

        public string Comment { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var dates = _owner?.ProgressClaimDates;
            // Only the calendar day is compared, and the count includes this entry, so two entries
            // on the same day count 2 and both get the error.
            if (dates != null && dates.Count(d => d.Date.Date == Date.Date) > 1)
            {
                yield return new ValidationResult($"The progress claim date {Date:d} is entered more than once.", new[] { nameof(Date) });
            }
        }
    }
}
