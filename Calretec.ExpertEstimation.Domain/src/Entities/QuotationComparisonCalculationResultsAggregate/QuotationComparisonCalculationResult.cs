/*
 * Holds the outcome of calculating one quotation comparison: the per-quoter results, an overall
 * status, and the selected quoter's name, total, status and percentage difference. The
 * parameterless and id-only constructors give an empty Results list, so enumerating it never meets
 * null. The full constructor copies the given results.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Surrogates;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate
{
    [ProtoContract(Surrogate = typeof(QuotationComparisonCalculationResultSurrogate))]
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor", Justification = "Whilst we're setting our virtual members they are null so that's okay")]
    public class QuotationComparisonCalculationResult : Entity, IQuotationComparisonCalculationResult
    {
        public QuotationComparisonCalculationResult()
        {
            Results = new List<IQuotationComparisonQuoterCalculationResult>();
        }

        public QuotationComparisonCalculationResult(Guid id)
        {
            Id = id;
            Results = new List<IQuotationComparisonQuoterCalculationResult>();
        }

        public QuotationComparisonCalculationResult(Guid id, IEnumerable<IQuotationComparisonQuoterCalculationResult> results, string status, string selectedQuoterName, decimal? selectedQuoterTotal, string selectedQuoterStatus, decimal? selectedQuoterPercentageDifferent)
        {
            Id = id;
            // The copy detaches Results from the caller's sequence. A null results argument throws
            // ArgumentNullException from the List constructor rather than giving an empty list.
            Results = new List<IQuotationComparisonQuoterCalculationResult>(results);
            Status = status;
            SelectedQuoterName = selectedQuoterName;
            // The selected quoter's total and percentage are nullable, so a result can carry a
            // status without those figures.
            SelectedQuoterTotal = selectedQuoterTotal;
            SelectedQuoterStatus = selectedQuoterStatus;
            SelectedQuoterPercentageDifferent = selectedQuoterPercentageDifferent;
        }

        /// <summary>
        /// Setters are private, so after construction these values change only inside this class.
        /// </summary>
        public IEnumerable<IQuotationComparisonQuoterCalculationResult> Results { get; private set; }

        public string Status { get; private set; }

        public string SelectedQuoterName { get; private set; }

        public decimal? SelectedQuoterTotal { get; private set; }

        public string SelectedQuoterStatus { get; private set; }

        public decimal? SelectedQuoterPercentageDifferent { get; private set; }
    }
}
