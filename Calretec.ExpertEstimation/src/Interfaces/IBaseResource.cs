/*
 * Resource with supplier, rates, adjustment, tax impost, units per day and currency, joining the
 * resource, user-defined column, usage and shard contracts. Rates can point at Excel cells and a
 * quote comparison, and carbon profiles can be allocated.
 */
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IBaseResource : IResource, IReferenceUserDefinedColumns, IResourceForAccumulatingUsage, IShard
    {
        string Supplier { get; }
        decimal AppliedFactor { get; }
        decimal BaseRate { get; }
        /// <summary>
        /// Nullable, unlike BaseRate, so a resource can lack a sell rate.
        /// </summary>
        decimal? SellRate { get; }
        decimal RateAdjustment { get; }
        decimal TaxImpost { get; }
        decimal UnitsPerDay { get; }
        Guid? QuoteComparisonId { get; }
        bool IsQuotedRate { get; }
        string CurrencyCode { get; }
        Guid? ResourceTemplateId { get; }
        IEnumerable<IResourceUnitPerUnit> UnitsPerUnit { get; }
        ExcelCellIdentifier BaseRateExcelCellIdentifier { get; }
        ExcelCellIdentifier SellRateExcelCellIdentifier { get; }
        ICarbonProfileAllocation[] CarbonProfileAllocations { get; }
    }
}
