/*
 * Holds one quotation comparison on the client side: its identity, the lock id it was loaded
 * under, the figures for the selected quoter, the compared resources and the list of quoters. The
 * constructor copies the given values and fills the resource list. Name, Description and the
 * selection figures can be changed afterwards, while Id, ResourceLockId, the resource list
 * reference and QuoterList stay fixed. When a comparison result arrives, UpdateResults overwrites
 * the selection figures and passes the per-quoter results on to QuoterList, so one call refreshes
 * the whole comparison.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison
{
    using Calretec.ExpertEstimation.Dtos.Quotations;
    using System;
    using System.Collections.Generic;

    public class QuotationComparisonDataModel
    {
        public QuotationComparisonDataModel(Guid id, string name, string description, Guid resourceLockId, string selectedQuoterName, decimal selectedQuoteTotal, decimal percentDifference, string status, string selectedQuoterStatus, QuotationComparisonResourceDataModel[] comparisonResources, QuotationComparisonQuoterListDataModel quoterList)
        {
            Id = id;
            Name = name;
            Description = description;
            ResourceLockId = resourceLockId;
            SelectedQuoterName = selectedQuoterName;
            SelectedQuoteTotal = selectedQuoteTotal;
            PercentDifference = percentDifference;
            Status = status;
            SelectedQuoterStatus = selectedQuoterStatus;
            // The list is created by its property initializer before this body runs, so AddRange
            // copies the array's elements into it; a null array makes AddRange throw
            // ArgumentNullException.
            ComparisonResources.AddRange(comparisonResources);
            QuoterList = quoterList;
        }

        public Guid Id { get; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid ResourceLockId { get; }

        public string SelectedQuoterName { get; set; }
        public decimal SelectedQuoteTotal { get; set; }
        public decimal PercentDifference { get; set; }
        public string Status { get; set; }
        public string SelectedQuoterStatus { get; set; }
        public List<QuotationComparisonResourceDataModel> ComparisonResources { get; } = new List<QuotationComparisonResourceDataModel>();
        public QuotationComparisonQuoterListDataModel QuoterList { get; }
    
        /// <summary>
        /// QuoterList is dereferenced without a null check, so this needs a model built with a
        /// non-null quoter list.
        /// </summary>
        public void UpdateResults(QuotationComparisonResultDto comparisonResult)
        {
            SelectedQuoterName = comparisonResult.SelectedQuoterName;
            SelectedQuoteTotal = comparisonResult.SelectedQuoterTotal;
            PercentDifference = comparisonResult.SelectedQuoterPercentageDifferent;
            Status = comparisonResult.Status;
            SelectedQuoterStatus = comparisonResult.SelectedQuoterStatus;
            QuoterList.UpdateResults(comparisonResult.QuoterResults);
        }
    }
}
