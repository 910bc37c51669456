/*
 * Builds one node of the project-analysis tree. Each node holds a total, per-resource-type costs,
 * percentage shares, unit totals and carbon-factor usage, with optional child nodes forming the
 * hierarchy. The first constructor makes a node for a given ProjectAnalysisPrimaryItem section.
 * The second makes a grouping node: it chains to the first with the Grouping section, then adds
 * name, children, level and share of parent. Labels come from the section's description, or from
 * ItemName for groupings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis
{
    public class ProjectAnalysisItemModel : IFormatReportItems
    {
        /// <summary>
        /// Sets the figures common to both node kinds; ItemName, SubItems and PercentageParent stay
        /// null and Level stays 0.
        /// </summary>
        public ProjectAnalysisItemModel(decimal total,
                                        IReadOnlyDictionary<string, decimal> unitTotals,
                                        IReadOnlyDictionary<Guid, decimal> carbonFactorUsage,
                                        ProjectAnalysisPrimaryItem section,
                                        SerializableColor primaryColour,
                                        decimal labourCost,
                                        decimal materialCost,
                                        decimal plantCost,
                                        decimal subcontractCost,
                                        decimal otherCost,
                                        decimal percentageDirect,
                                        decimal percentageCost,
                                        decimal percentageContract)
        {
            // Converted through the cast from SerializableColor to a nullable WPF Color.
            Highlight = (Color?)primaryColour;
            Total = total;
            UnitTotals = unitTotals;
            Section = section;
            LabourCost = labourCost;
            MaterialCost = materialCost;
            PlantCost = plantCost;
            SubcontractCost = subcontractCost;
            OtherCost = otherCost;
            PercentageDirect = percentageDirect;
            PercentageCost = percentageCost;
            PercentageContract = percentageContract;
            CarbonFactorUsage = carbonFactorUsage;
        }
        /// <summary>
        /// The chained constructor runs first, so everything it sets applies, and only then are the
        /// grouping values added. Section is fixed to Grouping, which makes SectionName return
        /// ItemName.
        /// </summary>
        public ProjectAnalysisItemModel(string itemName,
                                        decimal total,
                                        IReadOnlyDictionary<string, decimal> unitsTotals,
                                        IReadOnlyDictionary<Guid, decimal> carbonFactorUsage,
                                        IReadOnlyCollection<ProjectAnalysisItemModel> subItems,
                                        SerializableColor primaryColour,
                                        int level,
                                        decimal labourCost,
                                        decimal materialCost,
                                        decimal plantCost,
                                        decimal subcontractCost,
                                        decimal otherCost,
                                        decimal percentageDirect,
                                        decimal percentageCost,
                                        decimal percentageContract,
                                        decimal percentageParent)
        : this(total: total,
               unitTotals: unitsTotals,
               carbonFactorUsage: carbonFactorUsage,
               section: ProjectAnalysisPrimaryItem.Grouping,
               primaryColour: primaryColour,
               labourCost: labourCost,
               materialCost: materialCost,
               plantCost: plantCost,
               subcontractCost: subcontractCost,
               otherCost: otherCost,
               percentageDirect: percentageDirect,
               percentageCost: percentageCost,
               percentageContract: percentageContract)
        {
            ItemName = itemName;
            SubItems = subItems;
            Level = level;
            PercentageParent = percentageParent;
        }


        /// <summary>
        /// Read-only after construction; it decides how the node is labelled and whether it counts
        /// as a top section.
        /// </summary>
        public ProjectAnalysisPrimaryItem Section { get; }

        public string SectionName => GetSectionName();

        /// <summary>
        /// Marked as used implicitly, meaning it is expected to be read by name rather than from
        /// code, so renaming it may break that binding. It is empty for the project-total node and
        /// the section name otherwise.
        /// </summary>
        [UsedImplicitly]
        public string TopSectionName => GetTopSectionName();

        private string GetTopSectionName() => Section != ProjectAnalysisPrimaryItem.ProjectTotal
                                                  ? GetSectionName()
                                                  : string.Empty;

        /// <summary>
        /// A non-grouping section shows its enum description; a grouping node shows ItemName, which
        /// is null if the node came from the first constructor.
        /// </summary>
        private string GetSectionName() => Section != ProjectAnalysisPrimaryItem.Grouping
                                               ? Section.ToDescription()
                                               : ItemName;

        /// <summary>
        /// Neither constructor sets this, so it stays 0 until a caller numbers the item.
        /// </summary>
        public int ItemNumber { get; set; }

        public string ItemName { get; set; }

        public decimal Total { get; set; }

        public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }

        public IReadOnlyDictionary<Guid, decimal> CarbonFactorUsage { get; set; }

        public decimal PercentageCost { get; set; }

        public decimal PercentageDirect { get; set; }

        public decimal PercentageContract { get; set; }

        /// <summary>
        /// Nullable because only the grouping constructor assigns it; other nodes leave it null.
        /// </summary>
        public decimal? PercentageParent { get; set; }

        public decimal LabourCost { get; set; }

        public decimal MaterialCost { get; set; }

        public decimal PlantCost { get; set; }

        public decimal SubcontractCost { get; set; }

        public decimal OtherCost { get; set; }
      
        /// <summary>
        /// Child nodes of the tree; null for nodes built with the first constructor.
        /// </summary>
        public IReadOnlyCollection<ProjectAnalysisItemModel> SubItems { get; set; }

        /// <summary>
        /// False for both a null and an empty child collection, so callers need not test for null
        /// first.
        /// </summary>
        public bool HasSubItems => !SubItems.IsNullOrEmpty();

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public Color? Highlight { get; set; }

        public int Level { get; set; }

        /// <summary>
        /// This and the cell colours below are not set by either constructor and stay null until a
        /// caller assigns them.
        /// </summary>
        public Color? NameCellColour { get; set; }

        public Color? TotalCellColour { get; set; }

        public Color? PercentDirectTotalColour { get; set; }

        public Color? PercentTotalCostColour { get; set; }

        public Color? PercentContractValueColour { get; set; }

        public Color? LabourCellColour { get; set; }

        public Color? MaterialCellColour { get; set; }

        public Color? PlantCellColour { get; set; }

        public Color? SubcontractCellColor { get; set; }

        public Color? OtherCellColour { get; set; }

        public Color? PercentDirectCostCellColour { get; set; }

        public Color? PercentParentCellColour { get; set; }

        /// <summary>
        /// Makes the same test as TopSectionName: true for every section except the project total.
        /// </summary>
        [UsedImplicitly]
        public bool ShowTopSectionOnReport => Section != ProjectAnalysisPrimaryItem.ProjectTotal;

        /// <summary>
        /// Returns the unit's total as invariant-culture text, or an empty string when the
        /// dictionary is unset or lacks the unit, so a missing unit renders blank rather than "0".
        /// </summary>
        public string GetUnitTotal(string unit)
        {
            if (UnitTotals == null)
            {
                return string.Empty;
            }

            return UnitTotals.TryGetValue(unit, out var total)
                       ? total.ToString(System.Globalization.CultureInfo.InvariantCulture)
                       : string.Empty;
        }

        /// <summary>
        /// Follows the same rules as GetUnitTotal, keyed by carbon-factor id.
        /// </summary>
        public string GetFactorTotal(Guid factorId)
        {
            if (CarbonFactorUsage == null)
            {
                return string.Empty;
            }

            return CarbonFactorUsage.TryGetValue(factorId, out var total)
                       ? total.ToString(System.Globalization.CultureInfo.InvariantCulture)
                       : string.Empty;
        }
    }
}
