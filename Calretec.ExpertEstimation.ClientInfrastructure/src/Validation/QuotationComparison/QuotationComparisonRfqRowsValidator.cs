/*
 * Marks quotation comparison RFQ rows that share a resource name by appending a message to each
 * such row's Errors list; no failure reaches the validation context, so results are read from the
 * rows.
 */
using FluentValidation;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Validation.QuotationComparison
{
    public class QuotationComparisonRfqRowsValidator : AbstractValidator<IEnumerable<QuotationComparisonQuoterRfqRow>>
    {
        public QuotationComparisonRfqRowsValidator()
        {
            RuleFor(rows => rows)
                .Custom((rows, context) =>
                {
                    if (rows == null)
                    {
                        return;
                    }

                    // Names match exactly, untrimmed and case-sensitive, and every row in a group
                    // is marked: three rows named "Pump" each get one message.
                    var duplicates = rows.GroupBy(r => r.ResourceName).Where(g => g.Count() > 1);
                    foreach (var duplicate in duplicates)
                    {
                        foreach (var r in duplicate)
                        {
                            r.Errors.Add($"{r.ResourceName} is duplicated.");
                        }
                    }
                });
        }
    }
}
