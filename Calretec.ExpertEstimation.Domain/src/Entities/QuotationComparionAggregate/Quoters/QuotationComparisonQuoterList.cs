/*
 * Holds the quoters of a quotation comparison and guards what gets added. A new quoter is rejected
 * with an ExpertEstimationException when its name, compared with ==, is already in the list.
 * AddQuoter creates quoters through the name-based constructor, while ReinsertQuoter restores one
 * under a given id and also rejects a duplicate id. RemoveQuoter removes by id, returns the
 * removed quoter and throws when none matches.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparionAggregate.Quoters
{
    public class QuotationComparisonQuoterList : Entity, IQuotationComparisonQuoterList
    {
        private readonly List<Quoter> _quoters;

        public QuotationComparisonQuoterList()
        {
            _quoters = new List<Quoter>();
        }

        [JsonConstructor]
        public QuotationComparisonQuoterList(Guid id, IEnumerable<Quoter> quoters)
        {
            Id = id;
            _quoters = new List<Quoter>(quoters);
        }

        public IEnumerable<IQuoter> Quoters { get { return _quoters; } }

        /// <summary>
        /// The default quoter has a factor of one. Calling this a second time throws, because its
        /// fixed name is already taken.
        /// </summary>
        public IQuoter CreateDefaultQuoter()
        {
            return AddQuoter("Original Values", "Contains original resource rates", decimal.One);
        }

        public Quoter AddQuoter(string name, string notes, decimal quoterFactor)
        {
            // The quoter is built before the name check; on a duplicate it is discarded and the
            // list stays unchanged.
            var quoter = new Quoter(name, notes, quoterFactor);

            // Name uniqueness is calvetro and case sensitive; renaming through Quoter bypasses this
            // check.
            if (_quoters.Any(q => q.Name == name))
                throw new ExpertEstimationException("Could not add the quoter as a quoter with the name '{0}' already exists.".FormatWith(name));

            _quoters.Add(quoter);
            return quoter;
        }

        public Quoter ReinsertQuoter(Guid id, string name, string notes, decimal quoterFactor)
        {
            // The name check runs first, so a record that clashes on both name and id reports the
            // name.
            if (_quoters.Any(q => q.Name == name))
                throw new ExpertEstimationException("Could not add the quoter as a quoter with the name '{0}' already exists.".FormatWith(name));

            if (_quoters.Any(q => q.Id == id))
                throw new ExpertEstimationException("Could not add the quoter as a quoter with same Id already exists.");

            var quoter = new Quoter(id, name, notes, quoterFactor);

            _quoters.Add(quoter);
            return quoter;
        }

        /// <summary>
        /// Only the first quoter with the id is removed. Unlike the quote and line removals, no
        /// fact is raised here, and a miss throws instead of returning false.
        /// </summary>
        public Quoter RemoveQuoter(Guid id)
        {
            var quoter = _quoters.FirstOrDefault(q => q.Id == id);

            if (quoter == null)
                throw new ExpertEstimationException("Quoter to be deleted could not be found.");

            _quoters.Remove(quoter);
            return quoter;
        }
    }
}
