/*
 * Converts the calculated result of a quotation comparison to a protobuf-net contract and back. It
 * carries the id, the per-quoter results, an overall status and a summary of the selected quoter's
 * name, total, status and percentage difference. Each quoter result goes through its own
 * surrogate's operators, keeping list order, and the summary fields are copied unchanged. Both
 * operators map null to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.QuotationComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class QuotationComparisonCalculationResultSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public List<QuotationComparisonQuoterCalculationResultSurrogate> Results { get; }

        [ProtoMember(3)]
        public string Status { get; }

        [ProtoMember(4)]
        public string SelectedQuoterName { get; }

        /// <summary>
        /// The selected quoter's total and percentage are nullable, so a missing value round-trips
        /// as null rather than zero.
        /// </summary>
        [ProtoMember(5)]
        public decimal? SelectedQuoterTotal { get; }

        [ProtoMember(6)]
        public string SelectedQuoterStatus { get; }

        [ProtoMember(7)]
        public decimal? SelectedQuoterPercentageDifferent { get; }

        /// <summary>
        /// Parameterless constructor for deserialization. The empty list keeps Results non-null
        /// when a message has no quoter results.
        /// </summary>
        public QuotationComparisonCalculationResultSurrogate()
        {
            Results = new List<QuotationComparisonQuoterCalculationResultSurrogate>();
        }

        public QuotationComparisonCalculationResultSurrogate(Guid id, List<QuotationComparisonQuoterCalculationResultSurrogate> results,
            string status, string selectedQuoterName, decimal? selectedQuoterTotal, string selectedQuoterStatus,
            decimal? selectedQuoterPercentageDifferent)
        {
            Id = id;
            Results = results;
            Status = status;
            SelectedQuoterName = selectedQuoterName;
            SelectedQuoterTotal = selectedQuoterTotal;
            SelectedQuoterStatus = selectedQuoterStatus;
            SelectedQuoterPercentageDifferent = selectedQuoterPercentageDifferent;
        }

        public static implicit operator QuotationComparisonCalculationResultSurrogate(QuotationComparisonCalculationResult value)
        {
            // Quoter results are cast to the concrete class, so the quoter surrogate's conversion,
            // defined for that class, applies.
            return value == null ? null : new QuotationComparisonCalculationResultSurrogate(
                value.Id,
                value.Results.Select(i => (QuotationComparisonQuoterCalculationResultSurrogate)(QuotationComparisonQuoterCalculationResult)i).ToList(),
                value.Status,
                value.SelectedQuoterName,
                value.SelectedQuoterTotal,
                value.SelectedQuoterStatus,
                value.SelectedQuoterPercentageDifferent);
        }

        public static implicit operator QuotationComparisonCalculationResult(QuotationComparisonCalculationResultSurrogate value)
        {
            // Select's explicit type arguments make each converted result count as the interface
            // type, so ToList builds the interface-typed list the constructor takes. A null
            // Results is read as empty.
            return value == null ? null : new QuotationComparisonCalculationResult(
                value.Id,
                (value.Results ?? new List<QuotationComparisonQuoterCalculationResultSurrogate>())
                    .Select<QuotationComparisonQuoterCalculationResultSurrogate, IQuotationComparisonQuoterCalculationResult>(i => (QuotationComparisonQuoterCalculationResult)i)
                    .ToList(),
                value.Status,
                value.SelectedQuoterName,
                value.SelectedQuoterTotal,
                value.SelectedQuoterStatus,
                value.SelectedQuoterPercentageDifferent);
        }
    }
}
