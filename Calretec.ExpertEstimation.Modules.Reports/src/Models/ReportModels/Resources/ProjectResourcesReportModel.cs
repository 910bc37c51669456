/*
 * Models the project resources report. One root object holds the resource rows arranged several
 * ways: flat, by type, by category and by supplier. It also holds the chosen grouping, the project
 * totals and the extra columns to display. Each resource row keeps raw dictionaries of
 * user-defined column values, per-unit quantities and carbon factor amounts. Its lookup methods
 * turn one entry into text for a named column: unit totals and carbon usage are scaled by the
 * row's use in the project, while unit rates are returned as stored.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;
using System.Globalization;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources
{
    /// <summary>
    /// The report-wide UnitTotals and UnitRates dictionaries are keyed by unit text, and
    /// CarbonFactorUsage is keyed by carbon factor Guid, the same key types the per-row
    /// dictionaries use.
    /// </summary>
    public class ProjectResourcesReportModel : ExpertEstimationReportModel
    {
        public ResourcesReportModel[] ResourcesReport { get; set; }
        public ResourceTypeReportModel[] ResourceTypes { get; set; }
        public ResourceCategoryReportModel[] ResourceCategoriesReport { get; set; }
        public ResourceSupplierReportModel[] ResourceSupplierReport { get; set; }
        public IList<ProjectResourcesTotalsModel> Totals { get; set; }

        public ResourceReportGrouping ResourceReportGrouping { get; set; }

        public string[] UserDefinedColumns { get; set; }
        public string[] DisplayedUnitTotalColumns { get; set; }
        public string[] DisplayedUnitRateColumns { get; set; }

        public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }
        public IReadOnlyDictionary<string, decimal> UnitRates { get; set; }

        public IReadOnlyCollection<ItemSelectionModel> DisplayedCarbonFactors { get; set; }
        public IReadOnlyDictionary<Guid, decimal> CarbonFactorUsage { get; set; }
    }

    /// <summary>
    /// One totals row. Use and value are nullable while the project percentage is always a number,
    /// matching the nullability of the per-resource fields with the same names.
    /// </summary>
    public class ProjectResourcesTotalsModel
    {
        public decimal? TotalUseInProject { get; set; }
        public decimal? TotalValueInProject { get; set; }
        public decimal TotalProjectPercentage { get; set; }
    }

    public class ResourceCategoryReportModel
    {
        public string CategoryPath { get; set; }
        public ResourcesReportModel[] Resources { get; set; }
    }

    /// <summary>
    /// One resource row. DisplayName attributes give the column captions for the named fields, and
    /// the three dictionaries, marked NonSortingProperty, back the lookup methods below. Each
    /// lookup returns empty text when its dictionary is null or lacks the key.
    /// </summary>
    public class ResourceReportModel
    {
        [DisplayName("Resource Name")]
        public string ResourceName { get; set; }
        public string Description{ get; set; }
        [DisplayName("Resource Type")]
        public string ResourceType { get; set; }
        [DisplayName("Category")]
        public string ResourceCategoryPath { get; set; }
        public string Unit { get; set; }
        public string State { get; set; }
        [DisplayName("Use In Project")]
        public decimal? UseInProject { get; set; }
        [DisplayName("Base Rate")]
        public decimal? BaseRate { get; set; }
        [DisplayName("Calculated Rate")]
        public decimal? CalculatedRate { get; set; }
        [DisplayName("Value In Project")]
        public decimal? ValueInProject { get; set; }
        [DisplayName("Project Percentage")]
        public decimal ProjectPercentage { get; set; }
        [NonSortingProperty]
        public Dictionary<string, string> UserDefinedColumnValues { get; set; }
        [NonSortingProperty]
        public IDictionary<string, decimal> UnitQuantities { get; set; }
        [NonSortingProperty]
        public IDictionary<Guid, decimal> CarbonFactorUsage { get; set; }

        /// <summary>
        /// Converts the value to a string representation using the InvariantCulture.
        /// The default ToString uses the locale culture and can generate text that
        /// is unsuitable for report filtering.
        /// </summary>
        public string GetUserColumnValue(string userColumnName)
        {
            // A row with no user column values gives empty text for every user column.
            if (UserDefinedColumnValues == null)
            {
                return string.Empty;
            }

            string value;
            if (!UserDefinedColumnValues.TryGetValue(userColumnName, out value))
            {
                return string.Empty;
            }

            // The stored value is already a string, and string.ToString with a format provider
            // returns that same string, so the text comes back exactly as stored.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the value to a string representation using the InvariantCulture.
        /// The default ToString uses the locale culture and can generate text that
        /// is unsuitable for report filtering.
        /// </summary>
        public string GetUnitTotalValue(string unit)
        {
            if (UnitQuantities == null)
            {
                return string.Empty;
            }

            // Empty text is also returned when IsNullOrZero holds for UseInProject, even if the
            // unit exists; the same check guards the UseInProject.Value read below.
            if (!UnitQuantities.TryGetValue(unit, out var unitQuntity) ||
                this.UseInProject.IsNullOrZero())
            {
                return string.Empty;
            }

            // The result is the per-unit quantity times the project use. Example: 2.5 per resource
            // unit with a UseInProject of 40 gives the decimal 100.0, written as "100.0" with a
            // point separator under the invariant culture, whatever the machine locale.
            return (unitQuntity * UseInProject.Value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the value to a string representation using the InvariantCulture.
        /// The default ToString uses the locale culture and can generate text that
        /// is unsuitable for report filtering.
        /// </summary>
        public string GetUnitRateValue(string unit)
        {
            if (UnitQuantities == null)
            {
                return string.Empty;
            }

            if (!UnitQuantities.TryGetValue(unit, out var unitQuntity))
            {
                return string.Empty;
            }

            // Unlike GetUnitTotalValue, this ignores UseInProject and returns the per-unit
            // quantity unscaled, so a stored 2.5 gives "2.5" even when UseInProject is null or
            // zero.
            return unitQuntity.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the value to a string representation using the InvariantCulture.
        /// The default ToString uses the locale culture and can generate text that
        /// is unsuitable for report filtering.
        /// </summary>
        public string GetCarbonFactorUsage(Guid factorId)
        {
            if (CarbonFactorUsage == null)
            {
                return string.Empty;
            }

            // This follows the same rule as GetUnitTotalValue, keyed by carbon factor Guid: a
            // missing factor, or a UseInProject for which IsNullOrZero holds, gives empty text.
            if (!CarbonFactorUsage.TryGetValue(factorId, out var carbonFactorAmount) ||
                this.UseInProject.IsNullOrZero())
            {
                return string.Empty;
            }

            // Example: 0.3 per resource unit with a UseInProject of 10 gives "3.0".
            return (carbonFactorAmount * UseInProject.Value).ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A block of resource rows with its own totals; the type, category and supplier groupings each
    /// hold an array of these blocks under their heading text.
    /// </summary>
    public class ResourcesReportModel
    {
        public ResourceReportModel[] Resources { get; set; }
        public IList<ProjectResourcesTotalsModel> Totals { get; set; }
    }

    public class ResourceSupplierReportModel
    {
        public string Supplier { get; set; }
        public ResourcesReportModel[] Resources { get; set; }
    }

    public class ResourceTypeReportModel
    {
        public string Type { get; set; }
        public ResourcesReportModel[] Resources { get; set; }
    }
}
