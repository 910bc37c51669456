/*
 * Holds the calculated outcome of one cost estimate line. This covers its quantity, production,
 * number, resource and rate figures, its total and contribution rate, and flags for how the line
 * takes part in formulas. It also holds any formula error and the formula compiled against a
 * CostEstimateLineCalculationContext.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public interface ICostEstimateLineCalculationResultDomainModel : IIdentifiable
    {
        int LineNumber { get; set; }

        /// <summary>
        /// Each figure is nullable, so callers must tell null apart from zero.
        /// </summary>
        decimal? CalculatedQuantity { get; set; }
        decimal? CalculatedProduction { get; set; }
        decimal? CalculatedNumber { get; set; }
        decimal? ResourceQuantity { get; set; }
        decimal? ResourceRate { get; set; }
        decimal? Total { get; set; }
        decimal? ContributionRate { get; set; }
        ResourceUsage ResourceUsage { get;}
        MatrixItemUsage MatrixItemUsage { get; }
        /// <summary>
        /// The define map is keyed by string and has only a getter, so callers change its contents
        /// rather than assign a new dictionary.
        /// </summary>
        Dictionary<string, IReferenceDefine> ReferencedDefines { get; }
        Dictionary<Guid, ResourceUsage> ReferencedLineResourceUsage { get; set; }
        string FormulaError { get; set; }
        bool IsExcluded { get; set; }
        bool IsSummationLine { get; set; }
        bool IsValidFormula { get; set; }
        bool IsDefineLine { get; set; }
        bool LineIsExcludedFromFormulas { get; set; }
        bool IsContributingLine { get; set; }
        IFormula<CostEstimateLineCalculationContext> CompiledFormula { get; set; }
    }
}
