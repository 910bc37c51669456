/*
 * Groups one quotation comparison, by Id and name, with its resources and its quoter list. All
 * properties are get-only, but the list and quoter-list objects are the ones the caller passed in,
 * not copies, so changes made through these properties are shared with the caller.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Models.Calculation.QuotationComparison
{
    public class QuotationComparisonCalculationModel
    {
        public QuotationComparisonCalculationModel(
            Guid id,
            string name,
            List<QuotationComparisonResourceCalculationModel> comparisonResources,
            QuotationComparisonQuoterListCalculationModel quoterList)
        {
            Id = id;
            Name = name;
            ComparisonResources = comparisonResources;
            QuoterList = quoterList;
        }

        public Guid Id { get; }
        public List<QuotationComparisonResourceCalculationModel> ComparisonResources { get; }
        public QuotationComparisonQuoterListCalculationModel QuoterList { get; }
        public string Name { get; }
    }
}
