/*
 * Holds the outcome of one quotation comparison calculation: an identifier, a status, the
 * per-quoter results and the figures for the selected quoter. Per-quoter results can be passed to
 * the constructor or appended one at a time through AddResult. Results exposes that same list.
 */
namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Interfaces;

    public class QuotationComparisonCalculationResultDomainModel : IQuotationComparisonCalculationResultDomainModel
    {
        /// <summary>
        /// Backing list for Results; it starts empty, so a model built with only an id reports no
        /// results until AddResult is called.
        /// </summary>
        private readonly List<IQuotationComparisonQuoterCalculationResultDomainModel> _results = new List<IQuotationComparisonQuoterCalculationResultDomainModel>();

        public QuotationComparisonCalculationResultDomainModel(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// Chains to the id-only constructor first, so Id is set before the remaining values are
        /// copied in; List.AddRange throws if results is null.
        /// </summary>
        public QuotationComparisonCalculationResultDomainModel(
            Guid id,
            string status,
            IEnumerable<IQuotationComparisonQuoterCalculationResultDomainModel> results,
            string selectedQuoterName,
            decimal? selectedQuoterTotal,
            string selectedQuoterStatus,
            decimal? selectedQuoterPercentageDifferent) : this(id)
        {
            Status = status;
            _results.AddRange(results);
            SelectedQuoterName = selectedQuoterName;
            SelectedQuoterTotal = selectedQuoterTotal;
            SelectedQuoterStatus = selectedQuoterStatus;
            SelectedQuoterPercentageDifferent = selectedQuoterPercentageDifferent;
        }

        public Guid Id { get; }
        public string Status { get; set; }
        public IEnumerable<IQuotationComparisonQuoterCalculationResultDomainModel> Results => _results;
        public string SelectedQuoterName { get; set; }
        public decimal? SelectedQuoterTotal { get; set; }
        public string SelectedQuoterStatus { get; set; }
        public decimal? SelectedQuoterPercentageDifferent { get; set; }

        /// <summary>
        /// Appends without checking for duplicates or null, so the same quoter result can appear
        /// more than once in Results.
        /// </summary>
        public void AddResult(IQuotationComparisonQuoterCalculationResultDomainModel quoterResult)
        {
            _results.Add(quoterResult);
        }
    }
}
