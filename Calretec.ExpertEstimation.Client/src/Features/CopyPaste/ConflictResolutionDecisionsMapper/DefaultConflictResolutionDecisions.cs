/*
 * Holds the default answer for each kind of paste conflict, together with a flag for not showing
 * the modal. Each default is wrapped in a generic pair that says whether a default option was
 * chosen and which enum value it is. Several decision kinds appear twice: paste and update for
 * resources, matrix items, carbon factors and carbon profiles, question defines for resources and
 * schedule items, and user defined columns for resources and cost schedules.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

/// <summary>
/// Every property has a public setter and no initialiser, so a default that was never assigned is
/// null.
/// </summary>
public class DefaultConflictResolutionDecisions
{
    public bool DontShowModal { get; set; }
    public DefaultConflictResolutionDecision<ProrataDecision> DefaultProrataDecision { get; set; }
    public DefaultConflictResolutionDecision<ModeDecision> DefaultCostEstimateModeDecision { get; set; }
    public DefaultConflictResolutionDecision<ResourceResolutionDecision> DefaultResourcePasteResolutionDecision { get; set; }
    public DefaultConflictResolutionDecision<ResourceResolutionDecision> DefaultResourceUpdateResolutionDecision { get; set; }
    public DefaultConflictResolutionDecision<QuestionDefineResolutionDecision> DefaultResourceQuestionDefineDecision { get; set; }
    public DefaultConflictResolutionDecision<QuestionDefineResolutionDecision> DefaultScheduleItemQuestionDefineDecision { get; set; }
    public DefaultConflictResolutionDecision<CurrencyResolutionDecision> DefaultCurrencyResolutionDecision { get; set; }
    public DefaultConflictResolutionDecision<TemplateResolutionDecision> DefaultResourceCalculationTemplateDecision { get; set; }
    public DefaultConflictResolutionDecision<TakeOffSetResolutionDecision> DefaultTakeoffSetResolutionDecision { get; set; }
    public DefaultConflictResolutionDecision<MetricResolutionDecision> DefaultMetricResolutionDecision { get; set; }
    public DefaultConflictResolutionDecision<GlobalResolutionDecision> DefaultGlobalDefinesDecision { get; set; }
    public DefaultConflictResolutionDecision<AppendOrReplaceDecision> DefaultAppendOrReplaceDecision { get; set; }
    public DefaultConflictResolutionDecision<CodeAllocationDecision> DefaultCodeAllocationDecision { get; set; }
    public DefaultConflictResolutionDecision<MatrixDefineResolutionDecision> DefaultMatrixDefinesDecision { get; set; }
    public DefaultConflictResolutionDecision<MatrixTemplateResolutionDecision> DefaultMatrixTemplateDecision { get; set; }
    public DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision> DefaultResourceUserDefinedColumnDecision { get; set; }
    public DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision> DefaultCostScheduleUserDefinedColumnDecision { get; set; }
    public DefaultConflictResolutionDecision<MatrixItemResolutionDecision> DefaultMatrixItemUpdateDecision { get; set; }
    public DefaultConflictResolutionDecision<MatrixItemResolutionDecision> DefaultMatrixItemPasteDecision { get; set; }
    public DefaultConflictResolutionDecision<CarbonFactorResolutionDecision> DefaultCarbonFactorsPasteDecision { get; set; }
    public DefaultConflictResolutionDecision<CarbonFactorResolutionDecision> DefaultCarbonFactorsUpdateDecision { get; set; }
    public DefaultConflictResolutionDecision<CarbonProfileResolutionDecision> DefaultCarbonProfilesPasteDecision { get; set; }
    public DefaultConflictResolutionDecision<CarbonProfileResolutionDecision> DefaultCarbonProfilesUpdateDecision { get; set; }
}

/// <summary>
/// Values are set only through the primary constructor and exposed read-only. The constraint limits
/// TEnum to enum types.
/// </summary>
public class DefaultConflictResolutionDecision<TEnum>(bool defaultOptionDefined, TEnum decision)
    where TEnum : Enum
{
    /// <summary>
    /// Decision is stored regardless of this flag, so callers should check the flag before using
    /// it.
    /// </summary>
    public bool DefaultOptionDefined { get; } = defaultOptionDefined;
    public TEnum Decision { get; } = decision;
}
