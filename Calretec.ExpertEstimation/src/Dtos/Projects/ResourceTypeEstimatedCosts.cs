/*
 * Holds the estimated costs of one resource type. Per-folder amounts, keyed by folder Guid, sit in
 * eight dictionaries that split direct from overhead, base from escalation, and with from without
 * sell rates; four nullable scalar totals sit beside them. Every aggregate total is computed on
 * read from these stored values, so nothing derived can drift out of step. Protobuf serialization
 * goes through ResourceTypeEstimatedCostsSurrogate, and JSON uses the short property names.
 */
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects
{
    [DataContract]
    [ProtoContract(Surrogate = typeof(ResourceTypeEstimatedCostsSurrogate))]
    public class ResourceTypeEstimatedCosts : IResourceTypeEstimatedCosts
    {
        /// <summary>
        /// Starts every dictionary empty, so the summing properties have something to read after
        /// default construction. The four scalar totals stay null.
        /// </summary>
        public ResourceTypeEstimatedCosts()
        {
            this.ResourceFolderDirectTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            this.ResourceFolderDirectTotalsWithSellRates = new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadTotalsWithSellRates = new Dictionary<Guid, decimal?>();

            this.ResourceFolderDirectEscalationTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            this.ResourceFolderDirectEscalationTotalsWithSellRates = new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadEscalationTotalsWithoutSellRates = new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadEscalationTotalsWithSellRates = new Dictionary<Guid, decimal?>();
        }

        /// <summary>
        /// Chains to this() and then replaces each dictionary with its argument, falling back to a
        /// new empty dictionary when null is passed. The passed dictionaries are stored by
        /// reference, so later changes the caller makes to them show up in these totals.
        /// </summary>
        public ResourceTypeEstimatedCosts(
           ResourceType resourceType,
           decimal? premarginAdjustmentTotal,
           decimal? directEscalationTotal,
           decimal? overheadEscalationTotal,
           decimal? riskAndOpportunitiesTotal,
           Dictionary<Guid, decimal?> resourceFolderDirectTotalsWithoutSellRates,
           Dictionary<Guid, decimal?> resourceFolderDirectTotalsWithSellRates,
           Dictionary<Guid, decimal?> resourceFolderOverheadTotalsWithoutSellRates,
           Dictionary<Guid, decimal?> resourceFolderOverheadTotalsWithSellRates,
           Dictionary<Guid, decimal?> resourceFolderDirectEscalationTotalsWithoutSellRates,
           Dictionary<Guid, decimal?> resourceFolderDirectEscalationTotalsWithSellRates,
           Dictionary<Guid, decimal?> resourceFolderOverheadEscalationTotalsWithoutSellRates,
           Dictionary<Guid, decimal?> resourceFolderOverheadEscalationTotalsWithSellRates)
           : this()
        {
            this.ResourceType = resourceType;
            this.PremarginAdjustmentsTotal = premarginAdjustmentTotal;
            this.DirectEscalationTotal = directEscalationTotal;
            this.OverheadEscalationTotal = overheadEscalationTotal;
            this.RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
            this.ResourceFolderDirectTotalsWithoutSellRates = resourceFolderDirectTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            this.ResourceFolderDirectTotalsWithSellRates = resourceFolderDirectTotalsWithSellRates ?? new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadTotalsWithoutSellRates = resourceFolderOverheadTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadTotalsWithSellRates = resourceFolderOverheadTotalsWithSellRates ?? new Dictionary<Guid, decimal?>();
            this.ResourceFolderDirectEscalationTotalsWithoutSellRates = resourceFolderDirectEscalationTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            this.ResourceFolderDirectEscalationTotalsWithSellRates = resourceFolderDirectEscalationTotalsWithSellRates ?? new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadEscalationTotalsWithoutSellRates = resourceFolderOverheadEscalationTotalsWithoutSellRates ?? new Dictionary<Guid, decimal?>();
            this.ResourceFolderOverheadEscalationTotalsWithSellRates = resourceFolderOverheadEscalationTotalsWithSellRates ?? new Dictionary<Guid, decimal?>();
        }

        [DataMember]
        [JsonProperty("RT")]
        [ProtoMember(1)]
        public ResourceType ResourceType { get; set; }

        /// <summary>
        /// Each of the eight dictionaries maps a folder Guid to a nullable amount. OverwriteList
        /// makes protobuf replace the constructor's empty dictionary instead of merging into it.
        /// </summary>
        [DataMember]
        [JsonProperty("RFDTWOSR")]
        [ProtoMember(2, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderDirectTotalsWithoutSellRates { get; set; }

        [DataMember]
        [JsonProperty("RFDTWSR")]
        [ProtoMember(3, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderDirectTotalsWithSellRates { get; set; }

        [DataMember]
        [JsonProperty("RFOTWOSR")]
        [ProtoMember(4, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderOverheadTotalsWithoutSellRates { get; set; }

        [DataMember]
        [JsonProperty("RFOTWSR")]
        [ProtoMember(5, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderOverheadTotalsWithSellRates { get; set; }

        [DataMember]
        [JsonProperty("RFDETWOSR")]
        [ProtoMember(6, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderDirectEscalationTotalsWithoutSellRates { get; set; }

        [DataMember]
        [JsonProperty("RFDETWSR")]
        [ProtoMember(7, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderDirectEscalationTotalsWithSellRates { get; set; }

        [DataMember]
        [JsonProperty("RFOETWOSR")]
        [ProtoMember(8, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderOverheadEscalationTotalsWithoutSellRates { get; set; }

        [DataMember]
        [JsonProperty("RFOETWSR")]
        [ProtoMember(9, OverwriteList = true)]
        public IDictionary<Guid, decimal?> ResourceFolderOverheadEscalationTotalsWithSellRates { get; set; }

        /// <summary>
        /// Sums the folder values with the SumWithNullCheck extension. This and the next three sums
        /// are written to JSON under short names but are left out of protobuf.
        /// </summary>
        [JsonProperty("DTWOSR")]
        [ProtoIgnore]
        public decimal? DirectTotalWithoutSellRates => this.ResourceFolderDirectTotalsWithoutSellRates.Values.SumWithNullCheck();

        [JsonProperty("DTWSR")]
        [ProtoIgnore]
        public decimal? DirectTotalWithSellRates => this.ResourceFolderDirectTotalsWithSellRates.Values.SumWithNullCheck();

        [JsonProperty("OTWOSR")]
        [ProtoIgnore]
        public decimal? OverheadTotalWithoutSellRates => this.ResourceFolderOverheadTotalsWithoutSellRates.Values.SumWithNullCheck();

        [JsonProperty("OTWSR")]
        [ProtoIgnore]
        public decimal? OverheadTotalWithSellRates => this.ResourceFolderOverheadTotalsWithSellRates.Values.SumWithNullCheck();

        /// <summary>
        /// Unlike the folder sums, these four totals are stored values set by the caller, and they
        /// are serialized directly.
        /// </summary>
        [DataMember]
        [JsonProperty("DET")]
        [ProtoMember(14)]
        public decimal? DirectEscalationTotal { get; set; }

        [DataMember]
        [JsonProperty("OHET")]
        [ProtoMember(15)]
        public decimal? OverheadEscalationTotal { get; set; }

        [DataMember]
        [JsonProperty("RAOT")]
        [ProtoMember(16)]
        public decimal? RiskAndOpportunitiesTotal { get; set; }

        [DataMember]
        [JsonProperty("PREMAT")]
        [ProtoMember(17)]
        public decimal? PremarginAdjustmentsTotal { get; set; }

        /// <summary>
        /// The properties from here down have neither DataMember nor JsonProperty. Under the
        /// class's DataContract opt-in, both DataContract and Json.NET leave them out, so receivers
        /// recompute them from the stored values.
        /// </summary>
        [ProtoIgnore]
        public decimal? TotalEscalation => TotalValues(this.DirectEscalationTotal, this.OverheadEscalationTotal);

        /// <summary>
        /// Adds direct and overhead totals, each already including its escalation, to risk and
        /// opportunities and to the premargin adjustments.
        /// </summary>
        [ProtoIgnore]
        public decimal? TotalIncludingEscalation => TotalValues(this.DirectTotalIncludingEscalation, this.OverheadTotalIncludingEscalation, this.RiskAndOpportunitiesTotal, this.PremarginAdjustmentsTotal);

        [ProtoIgnore]
        public decimal? DirectTotalIncludingEscalation => TotalValues(this.DirectTotal, this.DirectEscalationTotal);

        [ProtoIgnore]
        public decimal? OverheadTotalIncludingEscalation => TotalValues(this.OverheadTotal, this.OverheadEscalationTotal);

        /// <summary>
        /// Adds the with-sell-rate and without-sell-rate direct sums. For example, 100 and null
        /// gives 100, while null and null gives null.
        /// </summary>
        [ProtoIgnore]
        public decimal? DirectTotal => TotalValues(this.DirectTotalWithSellRates, this.DirectTotalWithoutSellRates);

        [ProtoIgnore]
        public decimal? OverheadTotal => TotalValues(this.OverheadTotalWithSellRates, this.OverheadTotalWithoutSellRates);

        /// <summary>
        /// Risk and opportunities and the premargin adjustments are added only on the
        /// without-sell-rates side. Subtotal therefore counts each of them once: direct 50/30,
        /// overhead 20/10, R&amp;O 5 and premargin 2 give 70 + 47 = 117.
        /// </summary>
        [ProtoIgnore]
        public decimal? TotalWithoutSellRates => TotalValues(this.DirectTotalWithoutSellRates, this.OverheadTotalWithoutSellRates, this.RiskAndOpportunitiesTotal, this.PremarginAdjustmentsTotal);

        [ProtoIgnore]
        public decimal? TotalWithSellRates => TotalValues(this.DirectTotalWithSellRates, this.OverheadTotalWithSellRates);

        /// <summary>
        /// Escalation is not part of Subtotal, and so not part of Total; it is counted only in
        /// TotalIncludingEscalation.
        /// </summary>
        [ProtoIgnore]
		public decimal? Subtotal => TotalValues(this.TotalWithSellRates, this.TotalWithoutSellRates);

        [ProtoIgnore]
        public decimal? Total => this.Subtotal;

        /// <summary>
        /// Returns null only when every input is null, including when no inputs are passed;
        /// otherwise each null counts as zero, so (null, 5, null) gives 5. A sum beyond decimal's
        /// range throws OverflowException.
        /// </summary>
        private static decimal? TotalValues(params decimal?[] totals)
        {
            if (!totals.Any(t => t.HasValue))
            {
                return null;
            }

            return totals.Sum(t => t.GetValueOrDefault());
        }
    }
}
