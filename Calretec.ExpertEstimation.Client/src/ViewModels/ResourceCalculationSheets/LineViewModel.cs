using System;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets
{
    /// <summary>
    /// One line of a resource calculation sheet. Property names match
    /// ResourceCalculationSheetLineFields; CompiledFormula is the line's formula as the calculator
    /// compiled it (null until calculated).
    /// </summary>
    public class LineViewModel : ValidatedModelBase, IIdentifiable, Calretec.ExpertEstimation.Interfaces.IHaveALineNumber
    {
        public LineViewModel(LineDto lineDto)
        {
            Id = lineDto.Id;
            LineNumber = lineDto.LineNumber;
            Description = lineDto.Description;
            Value = lineDto.Value;
            Total = lineDto.Total;
            Formula = lineDto.Formula;
        }

        public Guid Id { get; }

        public int LineNumber { get; set; }

        public string Description { get; set; }

        public decimal? Value { get; set; }

        public decimal? Total { get; set; }

        public string Formula { get; set; }

        /// <summary>
        /// The formula's result as the sheet's calculator last worked it out (not stored).
        /// </summary>
        public decimal? FormulaResult { get; set; }

        public IFormula<ResourceCalculationSheetLineCalculationContext> CompiledFormula { get; set; }
    }
}
