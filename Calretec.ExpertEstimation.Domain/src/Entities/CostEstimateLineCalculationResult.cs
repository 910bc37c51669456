/*
 * Holds one line's calculation output: calculated quantity, production and number, the resource
 * quantity and rate, the total, the contribution rate, usage, messages and referenced defines.
 * Assigning CompiledFormula derives four role flags from the formula. The flags also have public
 * setters and are serialized, while the compiled formula and FormulaError are not. After
 * deserialization the flags come from the JSON, not from a formula.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public class CostEstimateLineCalculationResult : Entity, ICostEstimateLineCalculationResult
    {
        private IFormula<CostEstimateLineCalculationContext> _compiledFormula;

        /// <summary>
        /// Creates every collection and usage object empty, so calculation code can add to them
        /// without null checks. The numeric results start as null.
        /// </summary>
        public CostEstimateLineCalculationResult()
        {
            Messages = new List<ProjectMessage>();
            ReferencedDefines = new Dictionary<string, ReferencedDefineDto>();
            ResourceUsage = new ResourceUsage();
            MatrixItemUsage = new MatrixItemUsage();
            ReferencedLineResourceUsage = new Dictionary<Guid, ResourceUsage>();
        }

        [JsonProperty("LN")]
        public int LineNumber { get; set; }
        
        [JsonProperty("CQ")]
        public decimal? CalculatedQuantity { get; set; }
        
        [JsonProperty("CP")]
        public decimal? CalculatedProduction { get; set; }
        
        [JsonProperty("CN")]
        public decimal? CalculatedNumber { get; set; }
        
        [JsonProperty("RQ")]
        public decimal? ResourceQuantity { get; set; }
        
        [JsonProperty("RR")]
        public decimal? ResourceRate { get; set; }
        
        [JsonProperty("T")]
        public decimal? Total { get; set; }
        
        [JsonProperty("C")]
        public decimal? ContributionRate { get; set; }
        
        [JsonProperty("RU")]
        public ResourceUsage ResourceUsage { get; private set; }
        
        [JsonProperty("MIU")]
        public MatrixItemUsage MatrixItemUsage { get; private set; }
        
        [JsonProperty("M")]
        public IList<ProjectMessage> Messages { get; private set; }
        
        [JsonProperty("RD")]
        public Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; private set; }
        
        /// <summary>
        /// Has a public setter, unlike the other collections, so it can be replaced or set to null
        /// after construction.
        /// </summary>
        [JsonProperty("RLRU")]
        public Dictionary<Guid, ResourceUsage> ReferencedLineResourceUsage { get; set; }
        [JsonIgnore]
        public string FormulaError { get; set; }

        [JsonProperty("IE")]
        public bool IsExcluded { get; set; }

        [JsonIgnore]
        public IFormula<CostEstimateLineCalculationContext> CompiledFormula 
        {
            get { return _compiledFormula; }
            // Recomputes all four flags on every assignment. For example, a null formula gives
            // false for the first three and true for IsContributingLine. A summation formula, or
            // one that excludes the line from other formulas, makes the line non-contributing. A
            // define formula alone leaves it contributing.
            set
            {
                _compiledFormula = value;
                IsSummationLine = value != null && value.IsSummationFormula;
                IsDefineLine = value != null && value.IsDefineFormula;
                LineIsExcludedFromFormulas = value != null && value.ExcludesLineFromOtherFormulas;
                // Must run after the two assignments above, because it reads the values they just
                // set.
                IsContributingLine = value == null || (!IsSummationLine && !LineIsExcludedFromFormulas);
            }
        }
        [Pure]
        [JsonProperty("ISL")]
        public bool IsSummationLine { get; set; }

        [Pure]
        [JsonProperty("IDL")]
        public bool IsDefineLine { get; set; }

        [Pure]
        [JsonProperty("LIEFF")]
        public bool LineIsExcludedFromFormulas { get; set; }

        /// <summary>
        /// Setting this or the flags above directly bypasses the derivation, so they can disagree
        /// with CompiledFormula until it is assigned again.
        /// </summary>
        [Pure]
        [JsonProperty("ICL")]
        public bool IsContributingLine { get; set; }
    }
}
