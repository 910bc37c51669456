/*
 * Carries the calculated outcome for one cost estimate line: the derived quantity, production and
 * number, the resource quantity and rate, the line total and contribution rate, and which
 * resources, matrix items, defines and other lines' resource usage it drew on. It also records the
 * state of the formula: the compiled formula, any error text, and flags for exclusion, summation,
 * define lines, contribution and whether the line is kept out of other formulas. Every value is
 * stored exactly as the constructor receives it, with no validation and no defaults, so nulls stay
 * null.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public class CostEstimateLineCalculationResultDomainModel : ICostEstimateLineCalculationResultDomainModel
    {
        /// <summary>
        /// Unlike the metric line result, a null referencedDefines is not replaced with an empty
        /// dictionary, so code that reads ReferencedDefines must allow for null.
        /// </summary>
        public CostEstimateLineCalculationResultDomainModel(Guid id, int lineNumber, decimal? calculatedQuantity,
            decimal? calculatedProduction,
            decimal? calculatedNumber,
            decimal? resourceQuantity,
            decimal? resourceRate,
            decimal? total,
            decimal? contributionRate,
            ResourceUsage resourceUsage,
            MatrixItemUsage matrixItemUsage,
            Dictionary<string, IReferenceDefine> referencedDefines,
            Dictionary<Guid, ResourceUsage> referencedLineResourceUsage,
            string formulaError,
            bool isExcluded,
            bool isSummationLine,
            bool isValidFormula,
            bool isDefineLine,
            bool lineIsExcludedFromFormulas,
            bool isContributingLine,
            IFormula<CostEstimateLineCalculationContext> compiledFormula)
        {
            Id = id;
            LineNumber = lineNumber;
            CalculatedQuantity = calculatedQuantity;
            CalculatedProduction = calculatedProduction;
            CalculatedNumber = calculatedNumber;
            ResourceQuantity = resourceQuantity;
            ResourceRate = resourceRate;
            Total = total;
            ContributionRate = contributionRate;
            ResourceUsage = resourceUsage;
            MatrixItemUsage = matrixItemUsage;
            ReferencedDefines = referencedDefines;
            ReferencedLineResourceUsage = referencedLineResourceUsage;
            FormulaError = formulaError;
            IsExcluded = isExcluded;
            IsSummationLine = isSummationLine;
            IsValidFormula = isValidFormula;
            IsDefineLine = isDefineLine;
            LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
            IsContributingLine = isContributingLine;
            CompiledFormula = compiledFormula;
        }

        public Guid Id { get; }

        public int LineNumber { get; set; }

        public decimal? CalculatedQuantity { get; set; }

        public decimal? CalculatedProduction { get; set; }

        public decimal? CalculatedNumber { get; set; }

        public decimal? ResourceQuantity { get; set; }

        public decimal? ResourceRate { get; set; }

        public decimal? Total { get; set; }

        public decimal? ContributionRate { get; set; }

        /// <summary>
        /// ResourceUsage, MatrixItemUsage and ReferencedDefines are get-only, so those references
        /// can only be set through the constructor. The totals, the flags,
        /// ReferencedLineResourceUsage and CompiledFormula can be reassigned after construction.
        /// </summary>
        public ResourceUsage ResourceUsage { get; }

        public MatrixItemUsage MatrixItemUsage { get; }

        public Dictionary<string, IReferenceDefine> ReferencedDefines { get; }

        public Dictionary<Guid, ResourceUsage> ReferencedLineResourceUsage { get; set; }

        public string FormulaError { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsSummationLine { get; set; }

        public bool IsValidFormula { get; set; }

        public bool IsDefineLine { get; set; }

        public bool LineIsExcludedFromFormulas { get; set; }

        public bool IsContributingLine { get; set; }

        public IFormula<CostEstimateLineCalculationContext> CompiledFormula { get; set; }
    }
}
