/*
 * Converts a schedule resource to and from a protobuf-serializable form: its naming, type, folder,
 * state, rates and adjustments, supplier, quoting and currency data, unit conversions, an
 * automatic formula, spreadsheet cell links for the base and sell rates, a project source, user
 * column values and carbon profile allocations. Unit entries pass through ResourceUnitPerUnit and
 * carbon allocations through CarbonProfileAllocation, element by element. Other nested values rely
 * on implicit conversions of their surrogate types. The entity is rebuilt without its id, which is
 * assigned afterwards, and null converts to null in both directions.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class BaseResourceSurrogate
    {
        /// <summary>
        /// The parameterless constructor starts the unit list and the user column dictionary empty,
        /// and the property initializer does the same for carbon allocations, so conversion back
        /// can enumerate them even when no such data arrives.
        /// </summary>
        public BaseResourceSurrogate()
        {
            UnitsPerUnit = new List<ResourceUnitPerUnitSurrogate>();
            UserColumnValues = new Dictionary<Guid, string>();
        }
        /// <summary>
        /// Values passed here replace those defaults, including the empty carbon array; a null
        /// collection argument leaves its property null, and the Select or Cast in the conversion
        /// back would then throw ArgumentNullException.
        /// </summary>
        public BaseResourceSurrogate(Guid id, string name, ResourceType resourceType, Guid folderId, string description, string code, string unit, ResourceState state, decimal baseRate, decimal? sellRate, decimal rateAdjustment, decimal taxImpost, decimal appliedFactor, string supplier, decimal? unitsPerDay, Guid? quoteComparisonId, bool isQuotedRate, string currencyCode, Guid? resourceTemplateId, List<ResourceUnitPerUnitSurrogate> unitsPerUnit, string automaticFormula, ExcelCellIdentifierSurrogate baseRateExcelCellIdentifier, ExcelCellIdentifierSurrogate sellRateExcelCellIdentifier, ProjectSourceSurrogate projectSource, Dictionary<Guid, string> userColumnValues, CarbonProfileAllocation[] carbonProfileAllocations)
        {
            Id = id;
            Name = name;
            ResourceType = resourceType;
            FolderId = folderId;
            Description = description;
            Code = code;
            Unit = unit;
            State = state;
            BaseRate = baseRate;
            SellRate = sellRate;
            RateAdjustment = rateAdjustment;
            TaxImpost = taxImpost;
            AppliedFactor = appliedFactor;
            Supplier = supplier;
            UnitsPerDay = unitsPerDay;
            QuoteComparisonId = quoteComparisonId;
            IsQuotedRate = isQuotedRate;
            CurrencyCode = currencyCode;
            ResourceTemplateId = resourceTemplateId;
            UnitsPerUnit = unitsPerUnit;
            AutomaticFormula = automaticFormula;
            BaseRateExcelCellIdentifier = baseRateExcelCellIdentifier;
            SellRateExcelCellIdentifier = sellRateExcelCellIdentifier;
            ProjectSource = projectSource;
            UserColumnValues = userColumnValues;
            CarbonProfileAllocations = carbonProfileAllocations;
        }

        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public ResourceType ResourceType { get; }

        [ProtoMember(4)]
        public Guid FolderId { get; }

        [ProtoMember(5)]
        public string Description { get; }

        [ProtoMember(6)]
        public string Code { get; }

        [ProtoMember(7)]
        public string Unit { get; }

        [ProtoMember(8)]
        public ResourceState State { get; }

        /// <summary>
        /// Base rate, sell rate, rate adjustment, tax impost and applied factor sit next to each
        /// other as decimals in both constructors, so a misplaced argument compiles and silently
        /// shifts rates.
        /// </summary>
        [ProtoMember(9)]
        public decimal BaseRate { get; }

        [ProtoMember(10)]
        public decimal? SellRate { get; }

        [ProtoMember(11)]
        public decimal RateAdjustment { get; }

        [ProtoMember(12)]
        public decimal TaxImpost { get; }

        [ProtoMember(13)]
        public decimal AppliedFactor { get; }

        [ProtoMember(14)]
        public string Supplier { get; }

        [ProtoMember(15)]
        public decimal? UnitsPerDay { get; }

        [ProtoMember(16)]
        public Guid? QuoteComparisonId { get; }

        [ProtoMember(17)]
        public bool IsQuotedRate { get; }

        [ProtoMember(18)]
        public string CurrencyCode { get; }

        [ProtoMember(19)]
        public Guid? ResourceTemplateId { get; }

        [ProtoMember(20)]
        public List<ResourceUnitPerUnitSurrogate> UnitsPerUnit { get; }

        [ProtoMember(21)]
        public string AutomaticFormula { get; }

        /// <summary>
        /// Tag numbers do not follow constructor order: 22 is the base-rate cell, 23 the project
        /// source and 24 the sell-rate cell. Keep each number tied to its property, not to its
        /// position.
        /// </summary>
        [ProtoMember(22)]
        public ExcelCellIdentifierSurrogate BaseRateExcelCellIdentifier { get; }

        [ProtoMember(23)]
        public ProjectSourceSurrogate ProjectSource { get; }

        [ProtoMember(24)]
        public ExcelCellIdentifierSurrogate SellRateExcelCellIdentifier { get; }

        [ProtoMember(25)]
        public Dictionary<Guid, string> UserColumnValues { get; }

        /// <summary>
        /// The DataMember attribute marks this member for data-contract serializers as well; the
        /// other members carry only ProtoMember.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [ProtoMember(26)]
        public CarbonProfileAllocation[] CarbonProfileAllocations { get; } = Array.Empty<CarbonProfileAllocation>();

        public static implicit operator BaseResourceSurrogate(BaseResource value)
        {
            if (value == null)
                return null;
            // The entity's allocations are turned into a concrete CarbonProfileAllocation array by
            // its Create method before construction, because the surrogate stores that concrete
            // array type.
            CarbonProfileAllocation[] temp = CarbonProfileAllocation.Create(value.CarbonProfileAllocations);
            // Each unit-per-unit entry goes through ResourceUnitPerUnit before becoming a
            // surrogate. The formula, cell identifiers, project source and user column values are
            // passed on directly or through implicit conversion.
            return new BaseResourceSurrogate(
                value.Id,
                value.Name,
                value.ResourceType,
                value.FolderId,
                value.Description,
                value.Code,
                value.Unit,
                value.State,
                value.BaseRate,
                value.SellRate,
                value.RateAdjustment,
                value.TaxImpost,
                value.AppliedFactor,
                value.Supplier,
                value.UnitsPerDay,
                value.QuoteComparisonId,
                value.IsQuotedRate,
                value.CurrencyCode,
                value.ResourceTemplateId,
                value.UnitsPerUnit.Select(i => (ResourceUnitPerUnitSurrogate)(ResourceUnitPerUnit)i).ToList(),
                value.AutomaticFormula,
                value.BaseRateExcelCellIdentifier,
                value.SellRateExcelCellIdentifier,
                value.ProjectSource,
                value.UserColumnValues,
                temp);
        }

        public static implicit operator BaseResource(BaseResourceSurrogate value)
        {
            if (value == null)
                return null;
            // Cast performs only reference conversions, so every stored allocation must implement
            // ICarbonProfileAllocation or enumeration throws InvalidCastException; ToArray then
            // yields a new array rather than the surrogate's own.
            ICarbonProfileAllocation[] temp = value.CarbonProfileAllocations.Cast<ICarbonProfileAllocation>().ToArray();
            // The entity constructor takes no id, so Id is set in the object initializer after
            // construction. Its parameter list is the surrogate's minus Id, with the base-rate
            // cell, the sell-rate cell and the project source in that order, and unit entries are
            // converted back through ResourceUnitPerUnit and exposed as IResourceUnitPerUnit.
            return new BaseResource(
                value.Name,
                value.ResourceType,
                value.FolderId,
                value.Description,
                value.Code,
                value.Unit,
                value.State,
                value.BaseRate,
                value.SellRate,
                value.RateAdjustment,
                value.TaxImpost,
                value.AppliedFactor,
                value.Supplier,
                value.UnitsPerDay,
                value.QuoteComparisonId,
                value.IsQuotedRate,
                value.CurrencyCode,
                value.ResourceTemplateId,
                value.UnitsPerUnit.Select(i => (IResourceUnitPerUnit)(ResourceUnitPerUnit)i).ToList(),
                value.AutomaticFormula,
                value.BaseRateExcelCellIdentifier,
                value.SellRateExcelCellIdentifier,
                value.ProjectSource,
                value.UserColumnValues,
                temp) { Id = value.Id };
        }
    }
}
