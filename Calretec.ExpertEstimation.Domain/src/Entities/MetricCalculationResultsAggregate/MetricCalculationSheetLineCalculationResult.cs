/*
 * Holds one calculation-sheet line's result: its number, optional total, referenced defines and
 * four flags that describe how its formula takes part. Assigning CompiledFormula recomputes all
 * four flags from the formula. The constructors and deserialization can also set the flags
 * directly, and those values stand until a formula is assigned. The compiled formula and
 * FormulaError are not written to JSON, and the compiled formula is also skipped by Protobuf.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Newtonsoft.Json;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;

[ProtoContract(Surrogate = typeof(MetricCalculationSheetLineCalculationResultSurrogate))]
public class MetricCalculationSheetLineCalculationResult : Entity, IMetricCalculationSheetLineCalculationResult
{
    private IFormula<MetricCalculationSheetLineCalculationContext> _compiledFormula;

    public MetricCalculationSheetLineCalculationResult()
    {
        ReferencedDefines = new Dictionary<string, ReferencedDefine>();
    }

    public MetricCalculationSheetLineCalculationResult(
        Guid id,
        int lineNumber,
        decimal? total,
        Dictionary<string, ReferencedDefine> referencedDefines,
        bool isSummationLine,
        bool lineIsExcludedFromFormulas,
        bool isContributingLine,
        bool isValidFormula)
    {
        Id = id;
        LineNumber = lineNumber;
        Total = total;
        // The dictionary is stored as passed, so a null here leaves ReferencedDefines null, unlike
        // the parameterless constructor.
        ReferencedDefines = referencedDefines;
        IsSummationLine = isSummationLine;
        LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
        IsContributingLine = isContributingLine;
        IsValidFormula = isValidFormula;
    }

    [JsonProperty("LN")]
    public int LineNumber { get; set; }

    [JsonProperty("T")]
    public decimal? Total { get; set; }

    [JsonProperty("RD")]
    public Dictionary<string, ReferencedDefine> ReferencedDefines { get; private set; }

    [JsonIgnore]
    public string FormulaError { get; set; }

    [JsonIgnore]
    [ProtoIgnore]
    public IFormula<MetricCalculationSheetLineCalculationContext> CompiledFormula
    {
        get => _compiledFormula;
        set
        {
            _compiledFormula = value;
            // A null formula clears both of these flags.
            IsSummationLine = value != null && value.IsSummationFormula;
            LineIsExcludedFromFormulas = value != null && value.ExcludesLineFromOtherFormulas;

            // The && binds tighter than ||, so a line contributes when it has no formula or when
            // it is neither a summation line nor excluded. A summation formula gives
            // IsSummationLine true and IsContributingLine false; a null formula gives contributing
            // true and valid false.
            IsContributingLine = value == null || !IsSummationLine && !LineIsExcludedFromFormulas;
            IsValidFormula = value != null && value.IsValid;
        }
    }

    [JsonProperty("ISL")]
    public bool IsSummationLine { get; set; }

    [JsonProperty("IVF")]
    public bool IsValidFormula { get; set; }

    [JsonProperty("LIEFF")]
    public bool LineIsExcludedFromFormulas { get; set; }

    [JsonProperty("ICL")]
    public bool IsContributingLine { get; set; }
}
