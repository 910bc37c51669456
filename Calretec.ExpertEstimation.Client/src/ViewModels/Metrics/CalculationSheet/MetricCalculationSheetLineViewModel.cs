using System;
using System.Windows.Media;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet
{
    /// <summary>
    /// One line of a metric calculation sheet in its grid. Description, formula and formatting come
    /// from the line's DTO; Total, CompiledFormula and FormulaError are filled by the client-side
    /// calculation.
    /// </summary>
    public class MetricCalculationSheetLineViewModel : ValidatedModelBase, IMetricCalculationSheetLineViewModel, Calretec.ExpertEstimation.Interfaces.IHaveALineNumber
    {
        public MetricCalculationSheetLineViewModel(MetricCalculationSheetLineDto lineDto)
        {
            if (lineDto == null)
            {
                return;
            }

            Id = lineDto.Id;
            LineNumber = lineDto.LineNumber;
            Description = lineDto.Description;
            Formula = lineDto.Formula;
            Total = lineDto.Total;

            if (lineDto.Formatting != null)
            {
                IsBold = lineDto.Formatting.IsBold;
                IsItalics = lineDto.Formatting.IsItalics;
                IsUnderlined = lineDto.Formatting.IsUnderlined;
                Highlight = lineDto.Formatting.Highlight;
            }
        }

        public Guid Id { get; set; }

        public int LineNumber { get; set; }

        public string Description { get; set; }

        public string Formula { get; set; }

        /// <summary>
        /// The text typed into the value cell: the line's formula text (a plain number is a formula
        /// too).
        /// </summary>
        public string RawValue
        {
            get => Formula;
            set
            {
                Formula = value;
                NotifyOfPropertyChange();
            }
        }

        public decimal? Total { get; set; }

        public IFormula<MetricCalculationSheetLineCalculationContext> CompiledFormula { get; set; }

        public string FormulaError { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public Color? Highlight { get; set; }

        public delegate MetricCalculationSheetLineViewModel Factory(MetricCalculationSheetLineDto lineDto);
    }
}
