/*
 * Holds one quoter's name, notes, factor, selection flags, quote lines and independent cost
 * estimate as get-only values fixed at construction, with protobuf persistence going through a
 * surrogate type. The constructors chain from the full one through the named one to the
 * parameterless one, so defaults are set first and each later step overwrites them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters
{
    /// <summary>
    /// Persisted through its surrogate.
    /// </summary>
    [ProtoContract(Surrogate = typeof(QuoterSurrogate))]
    public class Quoter : Entity, IQuoter
    {
        private readonly List<IQuoteLine> _quoteLines;

        public Quoter()
        {
            _quoteLines = new List<IQuoteLine>();
            // The default estimate uses quantity mode and represents the total; the full
            // constructor replaces it.
            IndependentCostEstimate = new CostEstimate(CostEstimateCalculationMode.Quantity, EstimateRepresents.Total);
        }

        /// <summary>
        /// This constructor starts from the empty quote lines and default cost estimate
        /// set by the parameterless constructor.
        /// </summary>
        public Quoter(string name, string notes, decimal quoterFactor)
            : this()
        {
            Name = name;
            Notes = notes;
            QuoterFactor = quoterFactor;
        }

        /// <summary>
        /// Runs the chained constructors first, then overwrites Id, both flags, the lines and the
        /// estimate with the given values.
        /// </summary>
        public Quoter(Guid id, string name, string notes, decimal quoterFactor, bool selectedQuote, bool selectedQuoteConfirmed, IEnumerable<IQuoteLine> quoteLines, ICostEstimate independentCostEstimate, bool automaticProportioning)
            : this(name, notes, quoterFactor)
        {
            Id = id;
            SelectedQuote = selectedQuote;
            SelectedQuoteConfirmed = selectedQuoteConfirmed;
            // The quote lines are copied, so a null argument throws.
            _quoteLines = new List<IQuoteLine>(quoteLines);
            // Taken as given with no check, replacing the default estimate.
            IndependentCostEstimate = independentCostEstimate;
            AutomaticProportioning = automaticProportioning;
        }

        public string Name { get; }

        public string Notes { get; }

        public decimal QuoterFactor { get; }

        public bool SelectedQuote { get; }

        public bool SelectedQuoteConfirmed { get; }

        /// <summary>
        /// Returns the backing list itself rather than a copy.
        /// </summary>
        public IEnumerable<IQuoteLine> QuoteLines => _quoteLines;

        public ICostEstimate IndependentCostEstimate { get; }

        public bool AutomaticProportioning { get; }
    }
}
