/*
 * Owns the set of quoters for one comparison and keeps quoter names unique among those present
 * whenever one is added or reinserted. A new list starts with the Original Values quoter.
 * AddQuoter, AddClonedQuoter and ReinsertQuoter add fresh quoter objects, and RemoveQuoter deletes
 * one by Id and raises QuotationComparisonQuoterRemoved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.QuotationComparison;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;

namespace Calretec.ExpertEstimation.Domain.Models.QuotationComparisons
{
    public class QuotationComparisonQuoterListDomainModel: IQuotationComparisonQuoterListDomainModel
    {
        internal static IQuotationComparisonQuoterListDomainModel CreateNewQuoterList()
        {
            var originalValuesQuote = QuotationComparisonQuoterDomainModel.CreateOriginalValuesQuoter();
            return new QuotationComparisonQuoterListDomainModel(new [] {originalValuesQuote});
        }

        /// <summary>
        /// Leaves the quoter list empty, without the Original Values quoter.
        /// </summary>
        private QuotationComparisonQuoterListDomainModel() { }

        private readonly List<IQuotationComparisonQuoterDomainModel> _quoters = new List<IQuotationComparisonQuoterDomainModel>(); 

        public QuotationComparisonQuoterListDomainModel(IEnumerable<IQuotationComparisonQuoterDomainModel> quoters)
        {
            _quoters.AddRange(quoters);
        }

        public IEnumerable<IQuotationComparisonQuoterDomainModel> Quoters => _quoters;

        public IQuotationComparisonQuoterDomainModel AddQuoter(string name)
        {
            // Names are compared exactly and case-sensitively, so "Site Works" and "site works"
            // can both be added.
            if(_quoters.Any(q => q.Name == name))
                throw new QuotationComparisonQuoterNameConflictException(name);

            var quoter = new QuotationComparisonQuoterDomainModel(name);
            _quoters.Add(quoter);
            return quoter;
        }

        /// <summary>
        /// Builds a fresh quoter with the given notes, a new Id, no lines and an empty cost
        /// estimate; nothing is copied from another quoter here.
        /// </summary>
        public IQuotationComparisonQuoterDomainModel AddClonedQuoter(string name, string notes = "")
        {
            if(_quoters.Any(q => q.Name == name))
                throw new QuotationComparisonQuoterNameConflictException(name);

            var quoter = new QuotationComparisonQuoterDomainModel(name, notes);
            _quoters.Add(quoter);
            return quoter;
        }

        public void RemoveQuoter(Guid projectId, Guid quoterId, string comparisonName)
        {
            // comparisonName is passed only to the not-found exception.
            var target = _quoters.FirstOrDefault(q => q.Id == quoterId);

            if(target == null)
                throw new QuotationComparisonQuoterNotFoundException(quoterId, comparisonName);

            _quoters.Remove(target);

            DomainFacts.Raise(new QuotationComparisonQuoterRemoved(projectId, target));
        }
        
        public IQuotationComparisonQuoterDomainModel ReinsertQuoter(Guid id, string name, string notes, decimal quoterFactor)
        {
            // The name check runs before the Id check, so when both clash the name conflict is the
            // one thrown. The restored quoter keeps its Id and factor but starts unselected, with
            // no lines.
            if(_quoters.Any(q => q.Name == name))
                throw new QuotationComparisonQuoterNameConflictException(name);

            if (_quoters.Any(q => q.Id == id))
                throw new QuotationComparisonQuoterIdConflictException(id);

            var quoter = new QuotationComparisonQuoterDomainModel(id, name, notes, quoterFactor);
            _quoters.Add(quoter);
            return quoter;
        }
    }
}
