/*
 * Carries one advanced deferred income entry as a protobuf-net and DataContract message
 * implementing IAdvancedDeferredIncome. Beyond the cost entry's fields, it holds a calculation
 * method and two more optional amounts.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CashFlowScenarios
{
    [ProtoContract, DataContract]
    public class AdvancedDeferredIncomeDto : IAdvancedDeferredIncome
    {
        public AdvancedDeferredIncomeDto()
        {
        }

        /// <summary>
        /// Copies each argument straight into its property; calculationMethodEnum lands in
        /// CalculationMethod.
        /// </summary>
        public AdvancedDeferredIncomeDto(Guid id, DateTime date, string description,
                        decimal? value, AdvancedDeferredIncomeCalculationMethodEnum calculationMethodEnum,
                        decimal? percentageOfContractValue, decimal? cumulativeValue)
        {
            this.Id = id;
            this.Date = date;
            this.Description = description;
            this.Value = value;
            this.CalculationMethod = calculationMethodEnum;
            this.PercentageOfContractValue = percentageOfContractValue;
            this.CumulativeValue = cumulativeValue;
        }

        [ProtoMember(1), DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2), DataMember]
        public DateTime Date { get; set; }

        [ProtoMember(3), DataMember]
        public string Description { get; set; }

        [ProtoMember(4), DataMember]
        public decimal? Value { get; set; }

        /// <summary>
        /// Enum values travel as their underlying integers, so reordering or renumbering the enum
        /// members changes what already stored data means.
        /// </summary>
        [ProtoMember(5), DataMember]
        public AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod { get; set; }

        [ProtoMember(6), DataMember]
        public decimal? PercentageOfContractValue { get; set; }

        /// <summary>
        /// As with Value and PercentageOfContractValue, a null here is left off the wire and reads
        /// back as null.
        /// </summary>
        [ProtoMember(7), DataMember]
        public decimal? CumulativeValue { get; set; }
    }
}
