/*
 * Serializes a quoter together with its quote lines and independent cost estimate by turning the
 * Quoter entity into a tree of surrogates and back. Each quote line goes through the
 * QuoteLineSurrogate operators and the cost estimate through CostEstimateSurrogate, so a whole
 * quoter round-trips as one nested message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.QuoteDetails;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonAggregate.Quoters;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuoterSurrogate
    {
        /// <summary>
        /// Starts QuoteLines as an empty list rather than null.
        /// </summary>
        public QuoterSurrogate()
        {
            QuoteLines = new List<QuoteLineSurrogate>();
        }

        /// <summary>
        /// The quoteLines list is stored by reference, not copied.
        /// </summary>
        public QuoterSurrogate(Guid id, string name, string notes, decimal quoterFactor, bool selectedQuote,
            bool selectedQuoteConfirmed, List<QuoteLineSurrogate> quoteLines, CostEstimateSurrogate independentCostEstimate, 
            bool automaticProportioning)
        {
            Id = id;
            Name = name;
            Notes = notes;
            QuoterFactor = quoterFactor;
            SelectedQuote = selectedQuote;
            SelectedQuoteConfirmed = selectedQuoteConfirmed;
            QuoteLines = quoteLines;
            IndependentCostEstimate = independentCostEstimate;
            AutomaticProportioning = automaticProportioning;
        }

        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string Name { get; }
        [ProtoMember(3)]
        public string Notes { get; }
        [ProtoMember(4)]
        public decimal QuoterFactor { get; }
        [ProtoMember(5)]
        public bool SelectedQuote { get; }
        [ProtoMember(6)]
        public bool SelectedQuoteConfirmed { get; }
        /// <summary>
        /// Nested message: each element carries its own QuoteLineSurrogate tags.
        /// </summary>
        [ProtoMember(7)]
        public List<QuoteLineSurrogate> QuoteLines { get; }
        [ProtoMember(8)]
        public CostEstimateSurrogate IndependentCostEstimate { get; }
        [ProtoMember(9)]
        public bool AutomaticProportioning { get; }
        
        /// <summary>
        /// Each line is first cast to QuoteLine so the implicit operator on QuoteLineSurrogate
        /// applies; an element of another runtime type would throw InvalidCastException. A null
        /// QuoteLines collection becomes an empty list. The cost estimate is likewise cast to
        /// CostEstimate before it is converted.
        /// </summary>
        public static implicit operator QuoterSurrogate(Quoter value)
        {
            return value == null
                ? null
                : new QuoterSurrogate(value.Id, value.Name, value.Notes, value.QuoterFactor, value.SelectedQuote,
                    value.SelectedQuoteConfirmed, value.QuoteLines?.Select(i => (QuoteLineSurrogate)(QuoteLine)i).ToList() ?? new List<QuoteLineSurrogate>(), (CostEstimateSurrogate)(CostEstimate)value.IndependentCostEstimate,
                    value.AutomaticProportioning);
        }

        /// <summary>
        /// Mirrors the forward conversion: a null QuoteLines becomes an empty
        /// List&lt;QuoteLine&gt;, so for a non-null surrogate the Quoter constructor always
        /// receives a non-null list.
        /// </summary>
        public static implicit operator Quoter(QuoterSurrogate value)
        {
            return value == null
                ? null
                : new Quoter(value.Id, value.Name, value.Notes, value.QuoterFactor, value.SelectedQuote, 
                    value.SelectedQuoteConfirmed, value.QuoteLines?.Select(i => (QuoteLine)i).ToList() ?? new List<QuoteLine>(), (CostEstimate)value.IndependentCostEstimate,
                    value.AutomaticProportioning);

        }
    }
}
