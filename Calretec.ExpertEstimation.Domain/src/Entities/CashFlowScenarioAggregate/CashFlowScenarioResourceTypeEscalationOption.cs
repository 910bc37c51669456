/*
 * Holds one escalation step as a date, a percent change and a comment, set only through the
 * constructor and read through ICashFlowScenarioResourceTypeEscalationOption; protobuf
 * serialization goes through its surrogate type.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    /// <summary>
    /// One escalation step of a resource node: from Date on, prices change by PercentChange.
    /// </summary>
    [ProtoContract(Surrogate = typeof(CashFlowScenarioResourceTypeEscalationOptionSurrogate))]
    public class CashFlowScenarioResourceTypeEscalationOption : ICashFlowScenarioResourceTypeEscalationOption
    {
        /// <summary>
        /// Leaves Date at DateTime.MinValue, PercentChange at 0 and Comment null.
        /// </summary>
        public CashFlowScenarioResourceTypeEscalationOption()
        {
        }

        public CashFlowScenarioResourceTypeEscalationOption(DateTime date, decimal percentChange, string comment)
        {
            Date = date;
            PercentChange = percentChange;
            Comment = comment;
        }

        public DateTime Date { get; }
        public decimal PercentChange { get; }
        public string Comment { get; }
    }
}
