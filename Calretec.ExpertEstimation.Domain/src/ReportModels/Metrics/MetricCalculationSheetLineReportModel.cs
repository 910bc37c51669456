/*
 * A flat report-side copy of one metric calculation-sheet line. It joins the line's definition
 * (id, number, description, formula and text formatting) with its calculated total and referenced
 * defines. The second constructor assembles it from a line domain model and that line's
 * calculation result. Every property has a public setter, so report code can change values after
 * construction.
 */
namespace Calretec.ExpertEstimation.Domain.ReportModels.Metrics
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Domain.Models.Common;
    using Calretec.ExpertEstimation.Domain.Models.Metrics;

    public class MetricCalculationSheetLineReportModel : IMetricCalculationSheetLineReportModel
    {
        public MetricCalculationSheetLineReportModel(Guid id, int lineNumber, string description, string formula, decimal? total, Dictionary<string, IReferencedDefineDomainModel> referencedDefines, bool isBold, bool isItalics, bool isUnderlined, System.Windows.Media.Color? highlight)
        {
            Id = id;
            LineNumber = lineNumber;
            Description = description;
            Formula = formula;
            Total = total;
            ReferencedDefines = referencedDefines;
            IsBold = isBold;
            IsItalics = isItalics;
            IsUnderlined = isUnderlined;
            Highlight = highlight;
        }

        /// <summary>
        /// Takes Total and ReferencedDefines from the calculation result and every other value from
        /// the line definition; the two models are expected to describe the same line.
        /// </summary>
        public MetricCalculationSheetLineReportModel(IMetricCalculationSheetLineDomainModel calculationSheetModel,
                                                     IMetricCalculationSheetLineCalculationResultDomainModel resultModel) :
            this(calculationSheetModel.Id,
                 calculationSheetModel.LineNumber,
                 calculationSheetModel.Description,
                 calculationSheetModel.Formula,
                 resultModel.Total,
                 resultModel.ReferencedDefines,
                 calculationSheetModel.IsBold,
                 calculationSheetModel.IsItalics,
                 calculationSheetModel.IsUnderlined,
                 calculationSheetModel.Highlight)
        {
        }

        public Guid Id { get; set; }
        public int LineNumber { get; set; }
        public string Description { get; set; }
        public string Formula { get; set; }
        public decimal? Total { get; set; }

        /// <summary>
        /// Stores the same dictionary instance that was passed in, so later changes to that
        /// dictionary show up here.
        /// </summary>
        public Dictionary<string, IReferencedDefineDomainModel> ReferencedDefines { get; set; }

        /// <summary>
        /// Nullable WPF colour carried over unchanged from the line definition.
        /// </summary>
        public System.Windows.Media.Color? Highlight { get; set; }
        public bool IsUnderlined { get; set; }
        public bool IsItalics { get; set; }
        public bool IsBold { get; set; }
    }
}
