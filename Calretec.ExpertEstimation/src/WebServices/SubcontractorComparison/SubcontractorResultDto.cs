using System.Runtime.Serialization;

using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.SubcontractorComparison
{
    /// <summary>
    /// Defines the result of a <see cref="SubcontractorDto"/> for internal communication
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class SubcontractorResultDto
    {
        /// <summary>
        /// Initialize an empty instance of <see cref="SubcontractorResultDto"/>
        /// </summary>
        private SubcontractorResultDto() { }

        /// <summary>
        /// Initialize a new instance of type <see cref="SubcontractorResultDto"/>
        /// </summary>
        /// <param name="totalSubcontractorValue">
        /// The <see cref="decimal"/> representing the total subcontractor value for all items of the <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="totalQuotedValue">
        /// The <see cref="decimal"/> representing the total quoted value for all items of the <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="selfPerformingTotal">
        /// The <see cref="decimal"/> representing the self performing total of the <see cref="SubcontractorDto"/>
        /// </param>
        /// <param name="independentCostEstimateTotal">
        /// The <see cref="decimal"/> representing the total cost estimate
        /// </param>
        /// <param name="independentCostEstimateAllocatedTotal">
        /// The <see cref="decimal"/> representing the total cost estimate allocated
        /// </param>
        /// <param name="percentageDifference">
        /// The <see cref="decimal"/> representing the percentage difference
        /// </param>
        /// <param name="rank">
        /// The <see cref="int"/> representing the rank of a <see cref="SubcontractorDto"/>
        /// </param>
        public SubcontractorResultDto(decimal totalSubcontractorValue,
                                      decimal totalQuotedValue,
                                      decimal selfPerformingTotal,
                                      decimal? independentCostEstimateTotal,
                                      decimal? independentCostEstimateAllocatedTotal,
                                      decimal? percentageDifference,
                                      int? rank)
        {
            // The three totals are non-nullable and always hold a number, zero included. The
            // estimate totals, PercentageDifference and Rank are nullable so that "not available"
            // is distinct from zero; for example, a Rank of null means unranked, not last place.
            TotalSubcontractorValue = totalSubcontractorValue;
            TotalQuotedValue = totalQuotedValue;
            SelfPerformingTotal = selfPerformingTotal;
            IndependentCostEstimateTotal = independentCostEstimateTotal;
            IndependentCostEstimateAllocatedTotal = independentCostEstimateAllocatedTotal;
            PercentageDifference = percentageDifference;
            // Rank is stored exactly as given. The constructor does not keep ranks unique or
            // contiguous across subcontractors.
            Rank = rank;
        }

        /// <summary>
        /// Gets the TotalSubcontractorValue value of the <see cref="SubcontractorResultDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public decimal TotalSubcontractorValue { get; private set; }

        /// <summary>
        /// Gets the TotalQuotedValue value of the <see cref="SubcontractorResultDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(2)]
        public decimal TotalQuotedValue { get; private set; }

        /// <summary>
        /// Gets the SelfPerformingTotal value of the <see cref="SubcontractorResultDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal SelfPerformingTotal { get; private set; }

        /// <summary>
        /// Gets the IndependentCostEstimateTotal value of the <see cref="SubcontractorResultDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal? IndependentCostEstimateTotal { get; private set; }

        /// <summary>
        /// Gets the IndependentCostEstimatedAllocatedTotal value of the <see cref="SubcontractorResultDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public decimal? IndependentCostEstimateAllocatedTotal { get; private set; }

        /// <summary>
        /// Gets the PercentageDifference value of the <see cref="SubcontractorResultDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(6)]
        public decimal? PercentageDifference { get; private set; }

        /// <summary>
        /// Gets the Rank value of the <see cref="SubcontractorResultDto"/>
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public int? Rank { get; private set; }
    }
}
