/*
 * Serializable contract for one resource. It holds identity, code, unit, rates, state, supplier,
 * quantities, a cost estimate, a duration, its project source, Excel cell links for the base and
 * sell rates, a per-unit breakdown, user column values keyed by string, and carbon profile
 * allocations. Several rate fields carry Description attributes that give them readable labels.
 * ResourceTypeName also carries MapToResourceField, which ties it to ResourceFields.ResourceType.
 * Only CostEstimate is created in the constructor, and every other reference-typed member is null
 * until assigned.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [System.Serializable]
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "Resource")]
    public class ResourceExportModel
    {
        /// <summary>
        /// Only the cost estimate is created here, so a new resource never starts with a null
        /// CostEstimate.
        /// </summary>
        public ResourceExportModel()
        {
            CostEstimate = new CostEstimateExportModel();
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string AutomaticFormula { get; set; }

        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// The DateTimeOffset keeps the offset together with the time of the last rate change, and
        /// the value is null when none was recorded.
        /// </summary>
        [DataMember]
        [Description("Rate Last Changed")]
        public DateTimeOffset? RateLastChanged { get; set; }

        [DataMember]
        [Description("Base Rate")]
        public decimal? BaseRate { get; set; }

        [DataMember]
        [Description("Sell Rate")]
        public decimal? SellRate { get; set; }

        [DataMember]
        [Description("Rate Adjustment")]
        public decimal? RateAdjustment { get; set; }

        [DataMember]
        [Description("Tax Impost")]
        public decimal? TaxImpost { get; set; }

        /// <summary>
        /// The type travels as a name string, not as an enum, and the attribute maps it onto
        /// ResourceFields.ResourceType.
        /// </summary>
        [DataMember]
        [MapToResourceField(ResourceFields.ResourceType)]
        [Description("Resource Type")]
        public string ResourceTypeName { get; set; }

        [DataMember]
        [Description("Applied Factor")]
        public decimal? AppliedFactor { get; set; }

        /// <summary>
        /// State is a non-nullable enum, so an unset resource exports with the enum's default
        /// member.
        /// </summary>
        [DataMember]
        public ResourceState State { get; set; }

        [DataMember]
        public string Supplier { get; set; }

        [DataMember]
        public decimal? BaseQuantity { get; set; }

        [DataMember]
        public CostEstimateExportModel CostEstimate { get; set; }

        [DataMember]
        public bool IsGroupResource { get; set; }

        /// <summary>
        /// FolderId is a non-nullable Guid, so an unassigned resource carries Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid FolderId { get; set; }

        [DataMember]
        public decimal? UnitsPerDay { get; set; }

        [DataMember]
        public bool IsQuotedRate { get; set; }

        [DataMember]
        public string CurrencyCode { get; set; }

        [DataMember]
        public string TemplateName { get; set; }

        [DataMember]
        public ResourceUnitPerUnitExportModel[] ResourceUnitsPerUnit { get; set; }

        [DataMember]
        public ExcelCellIdentifier BaseRateExcelCellIdentifier { get; set; }

        [DataMember]
        public ExcelCellIdentifier SellRateExcelCellIdentifier { get; set; }

        /// <summary>
        /// DurationType is always present, but Duration is nullable, so a period length can export
        /// without an amount.
        /// </summary>
        [DataMember]
        public DurationPeriodLength DurationType { get; set; }

        [DataMember]
        public decimal? Duration { get; set; }

        [DataMember]
        public ProjectSource ProjectSource { get; set; }

        /// <summary>
        /// No dictionary is created, so UserColumnValues is null unless a caller assigns one.
        /// </summary>
        [DataMember]
        public IDictionary<string, string> UserColumnValues { get; set; }

        [DataMember]
        public CarbonProfileAllocationExportModel[] CarbonProfileAllocations { get; set; }
    }
}
