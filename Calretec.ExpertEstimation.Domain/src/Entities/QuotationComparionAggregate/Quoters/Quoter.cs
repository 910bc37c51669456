/*
 * Represents a named quoter with notes and a factor. Each of its three setters assigns the value
 * and raises a domain fact with the project id and this quoter.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.QuotationComparisons;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate.Quoters
{
    public class Quoter : Entity, IQuoter
    {
        public Quoter(string name, string notes, decimal quoterFactor)
        {
            Name = name;
            Notes = notes;
            QuoterFactor = quoterFactor;
        }

        /// <summary>
        /// Restores a stored quoter: the three-argument constructor sets the values first, then Id
        /// is assigned.
        /// </summary>
        [JsonConstructor]
        public Quoter(Guid id, string name, string notes, decimal quoterFactor) : this(name, notes, quoterFactor)
        {
            Id = id;
        }

        public string Name { get; private set; }

        public string Notes { get; private set; }

        public decimal QuoterFactor { get; private set; }


        /// <summary>
        /// Assigns without comparing to the current value, so a fact is raised even when the same
        /// name is set again.
        /// </summary>
        public void RenameQuoter(Guid projectId, string name)
        {
            Name = name;

            DomainFacts.Raise(new QuotationComparisonQuoterNameUpdated(projectId, this));
        }

        public void UpdateNotes(Guid projectId, string notes)
        {
            Notes = notes;

            DomainFacts.Raise(new QuotationComparisonQuoterNotesUpdated(projectId, this));
        }

        /// <summary>
        /// Likewise raises a fact on every call, including when the factor is unchanged.
        /// </summary>
        public void UpdateFactor(Guid projectId, decimal factor)
        {
            QuoterFactor = factor;

            DomainFacts.Raise(new QuotationComparisonQuoterFactorUpdated(projectId, this));
        }
    }
}
