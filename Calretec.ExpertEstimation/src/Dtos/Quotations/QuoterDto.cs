/*
 * Represents one quoter in a quotation comparison: identity, name and notes, factor, selection
 * flags, rank, totals, difference and cost-estimate figures, proportioning flag, status and its
 * quote lines. Lines exposes the same QuoteLines list as IHaveRateSourceFields, so interface-based
 * code sees each line through the projections QuoteLineDto defines.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Dtos.Quotations
{
    [ProtoContract]
    public class QuoterDto : IHaveRateSourceLines, IIdentifiable
    {
        /// <summary>
        /// OverwriteList lets protobuf-net replace the initializer's list instead of appending
        /// decoded lines to it.
        /// </summary>
        [ProtoMember(10, OverwriteList = true)] 
        public List<QuoteLineDto> QuoteLines { get; set; } = new List<QuoteLineDto>();

        public QuoterDto(Guid id, string name, string notes, decimal quoterFactor, bool selectedQuote, bool selectedQuoteConfirmed, int rank, decimal quoteTotal, decimal percentDifference, IEnumerable<QuoteLineDto> quoteLines, decimal independentCostEstimateValue, bool automaticallyProportioning, string status, decimal calculatedTotal)
        {
            Id = id;
            Name = name;
            Notes = notes;
            QuoterFactor = quoterFactor;
            SelectedQuote = selectedQuote;
            SelectedQuoteConfirmed = selectedQuoteConfirmed;
            Rank = rank;
            QuoteTotal = quoteTotal;
            PercentDifference = percentDifference;

            // Lines are appended to the list the initializer created, and a null sequence makes
            // AddRange throw.
            QuoteLines.AddRange(quoteLines);
            IndependentCostEstimateValue = independentCostEstimateValue;
            // The parameter name differs from the property, but it is the same proportioning flag
            // being stored.
            AutomaticProportioning = automaticallyProportioning;
            Status = status;
            CalculatedTotal = calculatedTotal;
        }

        /// <summary>
        /// Returns the QuoteLines list itself through covariance, not a copy, so later changes to
        /// QuoteLines show up here.
        /// </summary>
        [ProtoIgnore]
        public IEnumerable<IHaveRateSourceFields> Lines => QuoteLines;

        public QuoterDto()
        {
        }

        [ProtoMember(1)]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string Notes { get; set; }

        [ProtoMember( 4)]
        public decimal QuoterFactor { get; set; }

        [ProtoMember(5)]
        public bool SelectedQuote { get; set; }

        [ProtoMember(6)]
        public bool SelectedQuoteConfirmed { get; set; }

        [ProtoMember(7)]
        public int Rank { get; set; }

        [ProtoMember(8)]
        public decimal QuoteTotal { get; set; }

        [ProtoMember(9)]
        public decimal PercentDifference { get; set; }

        [ProtoMember(11)]
        public decimal IndependentCostEstimateValue { get; set; }

        [ProtoMember(12)]
        public bool AutomaticProportioning { get; set; }


        /// <summary>
        /// Only the constructor or protobuf-net can set Status, and the parameterless constructor
        /// leaves it null.
        /// </summary>
        [ProtoMember(13)]
        public string Status { get; private set; }

        [ProtoMember(14)]
        public decimal CalculatedTotal { get; set; }
    }
}
