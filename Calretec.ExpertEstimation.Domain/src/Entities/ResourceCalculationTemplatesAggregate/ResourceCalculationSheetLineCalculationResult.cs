/*
 * Holds the computed outcome for one sheet line: its number, total, value, formula result and the
 * defines its formula referenced. Assigning a compiled formula derives three flags from it:
 * whether the line is a summation line, whether it is kept out of other formulas, and whether it
 * contributes. Both JSON and protobuf skip the formula itself but serialize the flags, so a
 * deserialized result keeps its classification without the compiled formula.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate
{
    [ProtoContract(Surrogate = typeof(ResourceCalculationSheetLineCalculationResultSurrogate))]
    public class ResourceCalculationSheetLineCalculationResult : Entity, IResourceCalculationSheetLineCalculationResult
    {
        private IFormula<ResourceCalculationSheetLineCalculationContext> _compiledFormula;

        public ResourceCalculationSheetLineCalculationResult()
        {
            ReferencedDefines = new Dictionary<string, IReferenceDefine>();
        }

        public ResourceCalculationSheetLineCalculationResult(
            Guid id,
            int lineNumber,
            decimal? total,
            decimal? value,
            decimal? formulaResult,
            Dictionary<string, IReferenceDefine> referencedDefines,
            bool isSummationLine,
            bool lineIsExcludedFromFormulas,
            bool isContributingLine)
        {
            Id = id;
            LineNumber = lineNumber;
            Total = total;
            Value = value;
            FormulaResult = formulaResult;
            // Stores the caller's dictionary itself, null included. Only the parameterless
            // constructor creates an empty one.
            ReferencedDefines = referencedDefines;
            IsSummationLine = isSummationLine;
            LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
            IsContributingLine = isContributingLine;
        }

        [JsonProperty("LN")]
        public int LineNumber { get; set; }

        [JsonProperty("T")]
        public decimal? Total { get; set; }

        [JsonProperty("V")]
        public decimal? Value { get; set; }

        [JsonProperty("FR")]
        public decimal? FormulaResult { get; set; }

        [JsonProperty("RD")]
        public Dictionary<string, IReferenceDefine> ReferencedDefines { get; private set; }

        /// <summary>
        /// Left out of JSON, so the error text is lost when the result is serialized that way.
        /// </summary>
        [JsonIgnore]
        public string FormulaError { get; set; }

        [JsonIgnore]
        [ProtoIgnore]
        public IFormula<ResourceCalculationSheetLineCalculationContext> CompiledFormula
        {
            get => _compiledFormula;
            set
            {
                _compiledFormula = value;
                // The flags are recomputed on every assignment, and assigning null resets them.
                // IsContributingLine reads the two flags just set, so this order matters, and &&
                // binds tighter than ||. Examples: null gives false, false, true; a summation
                // formula gives true, false, false; a formula that neither sums nor excludes gives
                // false, false, true.
                IsSummationLine = value != null && value.IsSummationFormula;
                LineIsExcludedFromFormulas = value != null && value.ExcludesLineFromOtherFormulas;
                IsContributingLine = value == null || !IsSummationLine && !LineIsExcludedFromFormulas;
            }
        }

        /// <summary>
        /// The flags can be set publicly, so values set directly can disagree with the compiled
        /// formula until the formula is assigned again.
        /// </summary>
        [JsonProperty("ISL")]
        public bool IsSummationLine { get; set; }

        [JsonProperty("LIEFF")]
        public bool LineIsExcludedFromFormulas { get; set; }

        [JsonProperty("ICL")]
        public bool IsContributingLine { get; set; }
    }
}
