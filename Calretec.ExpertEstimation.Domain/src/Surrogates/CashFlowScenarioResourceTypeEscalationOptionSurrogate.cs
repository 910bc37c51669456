/*
 * Leaf surrogate for one escalation entry, made of a date, a decimal percentage change and a
 * comment, which protobuf-net writes under tags 1 to 3. Its implicit operators copy the three
 * values field by field to and from CashFlowScenarioResourceTypeEscalationOption and return null
 * for null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;


namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CashFlowScenarioResourceTypeEscalationOptionSurrogate
    {
        [ProtoMember(1)]
        public DateTime Date { get; }

        [ProtoMember(2)]
        public decimal PercentChange { get; }

        [ProtoMember(3)]
        public string Comment { get; }

        /// <summary>
        /// Leaves every property at its default, so Comment stays null until the serializer or the
        /// other constructor sets it.
        /// </summary>
        public CashFlowScenarioResourceTypeEscalationOptionSurrogate()
        {

        }

        /// <summary>
        /// Values are stored as given, with no range check on PercentChange.
        /// </summary>
        public CashFlowScenarioResourceTypeEscalationOptionSurrogate(DateTime date, decimal percentChange, string comment)
        {
            Date = date;
            PercentChange = percentChange;
            Comment = comment;
        }

        public static implicit operator CashFlowScenarioResourceTypeEscalationOptionSurrogate(CashFlowScenarioResourceTypeEscalationOption value)
        {
            return value == null
                ? null
                : new CashFlowScenarioResourceTypeEscalationOptionSurrogate(
                    value.Date,
                    value.PercentChange,
                    value.Comment);
        }

        public static implicit operator CashFlowScenarioResourceTypeEscalationOption(CashFlowScenarioResourceTypeEscalationOptionSurrogate value)
        {
            return value == null
                ? null
                : new CashFlowScenarioResourceTypeEscalationOption(
                    value.Date,
                    value.PercentChange,
                    value.Comment);
        }
    }

}
