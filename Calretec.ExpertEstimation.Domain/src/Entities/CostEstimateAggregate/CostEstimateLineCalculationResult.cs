/*
 * Stores the computed figures for one cost estimate line. These are the quantities, production,
 * rate, total and contribution rate, the resource and matrix item usage, the referenced defines,
 * the usage of referenced lines, and five flags that describe the line's formula. The flags are
 * derived whenever CompiledFormula is assigned. The full constructor takes them as plain values,
 * so an instance built that way keeps the flags it was given while its formula stays null. JSON
 * uses the short keys in the JsonProperty attributes, and protobuf-net goes through
 * CostEstimateLineCalculationResultSurrogate.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    [ProtoContract(Surrogate = typeof(CostEstimateLineCalculationResultSurrogate))]
    public class CostEstimateLineCalculationResult : Entity, ICostEstimateLineCalculationResult
{
    public CostEstimateLineCalculationResult(
        Guid id,
        int lineNumber,
        decimal? calculatedQuantity,
        decimal? calculatedProduction,
        decimal? calculatedNumber,
        decimal? resourceQuantity,
        decimal? resourceRate,
        decimal? total,
        decimal? contributionRate,
        bool isExcluded,
        ResourceUsage resourceUsage,
        MatrixItemUsage matrixItemUsage,
        Dictionary<string, IReferenceDefine> referencedDefines,
        Dictionary<Guid, ResourceUsage> referencedLineResourceUsage,
        bool isSummationLine,
        bool isDefineLine,
        bool lineIsExcludedFromFormulas,
        bool isContributingLine,
        bool isValidFormula)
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
        IsExcluded = isExcluded;
        // The usage objects and dictionaries are stored as given, not copied.
        ResourceUsage = resourceUsage;
        MatrixItemUsage = matrixItemUsage;
        ReferencedDefines = referencedDefines;
        ReferencedLineResourceUsage = referencedLineResourceUsage;
        IsSummationLine = isSummationLine;
        IsDefineLine = isDefineLine;
        LineIsExcludedFromFormulas = lineIsExcludedFromFormulas;
        IsContributingLine = isContributingLine;
        IsValidFormula = isValidFormula;
    }

    public CostEstimateLineCalculationResult()
    {
        // Collections start empty. Every flag stays false until CompiledFormula is set, including
        // IsContributingLine, which the setter makes true even for a null formula.
        ReferencedDefines = new Dictionary<string, IReferenceDefine>();
        ResourceUsage = new ResourceUsage();
        MatrixItemUsage = new MatrixItemUsage();
        ReferencedLineResourceUsage = new Dictionary<Guid, ResourceUsage>();
    }

    /// <summary>
    /// These short names are the JSON keys, so renaming one means JSON written with the old key no
    /// longer fills the property.
    /// </summary>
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
        
        [JsonProperty("RD")]
    public Dictionary<string, IReferenceDefine> ReferencedDefines { get; private set; }

        [JsonProperty("RLRU")]
    public Dictionary<Guid, ResourceUsage> ReferencedLineResourceUsage { get; set; }

        /// <summary>
        /// Left out of JSON; nothing in this class assigns it.
        /// </summary>
        [JsonIgnore]
    public string FormulaError { get; set; }

        [JsonProperty("IE")]
    public bool IsExcluded { get; set; }

    private IFormula<CostEstimateLineCalculationContext> _compiledFormula;

        [JsonIgnore]
        [ProtoIgnore]
    public IFormula<CostEstimateLineCalculationContext> CompiledFormula
    {
        get => _compiledFormula;
        set
        {
            _compiledFormula = value;
            // A null formula makes this flag, IsDefineLine, LineIsExcludedFromFormulas and
            // IsValidFormula false.
            IsSummationLine = value?.IsSummationFormula ?? false;
            IsDefineLine = value?.IsDefineFormula ?? false;
            LineIsExcludedFromFormulas = value?.ExcludesLineFromOtherFormulas ?? false;
            // This reads the two flags set just above, so those assignments must stay before it. A
            // null formula counts as contributing. For a formula, IsSummationFormula false and
            // ExcludesLineFromOtherFormulas false make the line contributing, and either one true
            // makes it non-contributing.
            IsContributingLine = value == null  || (!IsSummationLine && !LineIsExcludedFromFormulas);
            IsValidFormula = value?.IsValid ?? false;
        }
    }
    /// <summary>
    /// The public setters let these flags change apart from CompiledFormula, and nothing derives
    /// them again afterwards.
    /// </summary>
    [JsonProperty("ISL")]
    public bool IsSummationLine { get; set; }

    [JsonProperty("IVF")]
    public bool IsValidFormula { get; set; }

    [JsonProperty("IDL")]
    public bool IsDefineLine { get; set; }

    [JsonProperty("LIEFF")]
    public bool LineIsExcludedFromFormulas { get; set; }

    [JsonProperty("ICL")]
    public bool IsContributingLine { get; set; }
}
}
