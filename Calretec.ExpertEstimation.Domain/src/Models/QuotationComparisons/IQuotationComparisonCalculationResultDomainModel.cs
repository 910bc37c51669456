/*
 * Calculated result of a quotation comparison: an overall status, one result per quoter added only
 * through AddResult, and the selected quoter's name, total, status and percentage difference.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public interface IQuotationComparisonCalculationResultDomainModel : IIdentifiable
    {
        string Status { get; set; }
        IEnumerable<IQuotationComparisonQuoterCalculationResultDomainModel> Results { get; }
        string SelectedQuoterName { get; set; }
        decimal? SelectedQuoterTotal { get; set; }
        string SelectedQuoterStatus { get; set; }
        decimal? SelectedQuoterPercentageDifferent { get; set; }

        void AddResult(IQuotationComparisonQuoterCalculationResultDomainModel quoterResult);
    }
}
