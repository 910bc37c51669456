/*
 * Turns the conflict-resolution part of the user's saved options into the default decisions used
 * when pasted content clashes with the project. The constructor loads an options snapshot through
 * the settings provider, and GetDefaultDecisions then builds a fresh result by running one switch
 * per conflict kind. Each switch returns a pair of a flag and a decision, and the flag is false
 * only for the AlwaysAsk arm. The one piece of shared state is the _options reference, which
 * SetOptions fills and every getter reads, so it must be loaded before any getter runs. A Handle
 * call reloads that snapshot, and any option value without a matching arm aborts the whole build
 * with ExpertEstimationException.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.HelperServices;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper
{
    /// <summary>
    /// Maps the user's saved conflict-resolution options to the default decision for each kind of
    /// paste conflict. Every mapping follows one rule: AlwaysAsk gives false with a preset
    /// decision, and every Auto option gives true with the decision that option names.
    /// </summary>
    public class ConflictResolutionDefaultDecisionsResolutionService: IConflictResolutionDefaultDecisionsResolutionService, IHelperService, IHandle<OptionsUpdatedClientMessage>
    {
        /// <summary>
        /// Kept after construction so that SetOptions can query the provider again on every reload.
        /// The first load in the constructor and each later reload go through this same reference,
        /// so all of them read settings from the same source.
        /// </summary>
        private readonly IUserSettingsProvider _userSettingsProvider;

        /// <summary>
        /// Set only by SetOptions. The constructor and Handle both replace the whole reference, and
        /// each getter below reads the field afresh, so every call uses the latest loaded options.
        /// </summary>
        private ConflictResolutionOptionsModel _options;
        
        /// <summary>
        /// Settings are read eagerly here rather than on first use, so GetDefaultDecisions can be
        /// answered as soon as the instance exists. If GetSetting throws, the exception leaves the
        /// constructor and no instance is created, so no half-initialised service can be handed to
        /// callers. The provider is the only dependency this class takes.
        /// </summary>
        public ConflictResolutionDefaultDecisionsResolutionService(IUserSettingsProvider userSettingsProvider)
        {
            // This assignment has to come before the SetOptions call below, because SetOptions
            // dereferences _userSettingsProvider. If the two lines were swapped, the first load
            // would run against an unassigned field and the constructor would fail.
            _userSettingsProvider = userSettingsProvider;
            
            // Must run before GetDefaultDecisions is first called, because every getter
            // dereferences _options.
            SetOptions();
        }
        
        /// <summary>
        /// Builds a new object on every call, so a result handed out earlier is not changed by a
        /// later options update. The getters run in the order written, and the first option with an
        /// unlisted value throws, so the caller gets either a complete set of decisions or an
        /// exception, never a partial one.
        /// </summary>
        public DefaultConflictResolutionDecisions GetDefaultDecisions() => new DefaultConflictResolutionDecisions()
        {
            DontShowModal = _options.DontShowModal,
            DefaultAppendOrReplaceDecision = GetDefaultAppendOrReplaceDecision(),
            DefaultCodeAllocationDecision = GetDefaultCodeAllocationDecision(),
            DefaultCostEstimateModeDecision = GetDefaultCostEstimateModeDecision(),
            DefaultCurrencyResolutionDecision = GetDefaultCurrencyResolutionDecision(),
            DefaultProrataDecision = GetDefaultProrataDecision(),
            DefaultGlobalDefinesDecision = GetDefaultGlobalDefinesDecision(),
            DefaultMatrixDefinesDecision = GetDefaultMatrixDefinesDecision(),
            DefaultMatrixTemplateDecision = GetDefaultMatrixTemplateDecision(),
            DefaultResourceCalculationTemplateDecision = GetDefaultResourceCalculationTemplateDecision(),
            DefaultResourcePasteResolutionDecision = GetDefaultResourcePasteResolutionDecision(),
            DefaultResourceQuestionDefineDecision = GetDefaultResourceQuestionDefineDecision(),
            DefaultResourceUpdateResolutionDecision = GetDefaultResourceUpdateResolutionDecision(),
            DefaultScheduleItemQuestionDefineDecision = GetDefaultScheduleItemQuestionDefineDecision(),
            DefaultTakeoffSetResolutionDecision = GetDefaultTakeoffSetResolutionDecision(),
            DefaultMetricResolutionDecision = GetDefaultMetricResolutionDecision(),
            DefaultResourceUserDefinedColumnDecision = GetDefaultResourceUserDefinedColumnDecision(),
            DefaultCostScheduleUserDefinedColumnDecision = GetDefaultCostScheduleUserDefinedColumnDecision(),
            DefaultMatrixItemUpdateDecision = GetDefaultMatrixItemUpdateDecision(),
            DefaultMatrixItemPasteDecision = GetDefaultMatrixItemPasteDecision(),
            DefaultCarbonFactorsPasteDecision = GetCarbonFactorsPasteDecision(),
            DefaultCarbonFactorsUpdateDecision = GetCarbonFactorsUpdateDecision(),
            DefaultCarbonProfilesPasteDecision = GetCarbonProfilesPasteDecision(),
            DefaultCarbonProfilesUpdateDecision = GetCarbonProfilesUpdateDecision(),
        };
        
        /// <summary>
        /// The pattern used by every getter below: the discard arm throws for any value not listed,
        /// such as an integer cast from stored settings. A new enum member added without an arm
        /// here makes GetDefaultDecisions throw whenever a user selects it.
        /// </summary>
        private DefaultConflictResolutionDecision<ProrataDecision> GetDefaultProrataDecision() => _options.ProrataOption switch
        {
            ProrataOptions.AlwaysAsk => new DefaultConflictResolutionDecision<ProrataDecision>(false, ProrataDecision.AlterPastedLine),
            ProrataOptions.AlterPastedLineQuantities => new DefaultConflictResolutionDecision<ProrataDecision>(true, ProrataDecision.AlterPastedLine),
            ProrataOptions.LeavePastedLineQuantities => new DefaultConflictResolutionDecision<ProrataDecision>(true, ProrataDecision.LeavePastedLine),
            _ => throw new ExpertEstimationException($"{_options.ProrataOption} is not a valid ProRata Decision")
        };
        
        /// <summary>
        /// Three arms plus the throwing fallback. AlwaysAsk presets ConvertEstimate, the same
        /// decision as ConvertCostEstimate, and ConvertPastedLines gives ConvertPastedLine. For
        /// example, a user who stored ConvertPastedLines gets the pair (true, ConvertPastedLine),
        /// while an AlwaysAsk user gets (false, ConvertEstimate). A caller can therefore tell the
        /// two cases apart only by the flag, not by the decision.
        /// </summary>
        private DefaultConflictResolutionDecision<ModeDecision> GetDefaultCostEstimateModeDecision() => _options.CostEstimateModeOption switch
        {
            CostEstimateModeOptions.AlwaysAsk => new DefaultConflictResolutionDecision<ModeDecision>(false, ModeDecision.ConvertEstimate),
            CostEstimateModeOptions.ConvertCostEstimate => new DefaultConflictResolutionDecision<ModeDecision>(true, ModeDecision.ConvertEstimate),
            CostEstimateModeOptions.ConvertPastedLines => new DefaultConflictResolutionDecision<ModeDecision>(true, ModeDecision.ConvertPastedLine),
            _ => throw new ExpertEstimationException($"{_options.CostEstimateModeOption} is not a valid Cost Estimate Mode Decision")
        };
        
        /// <summary>
        /// The option names don't match the decisions one to one. AutoPasted gives KeepBothItems,
        /// while AutoCopied gives KeepPasted. AlwaysAsk presets KeepBothItems.
        /// </summary>
        private DefaultConflictResolutionDecision<ResourceResolutionDecision> GetDefaultResourcePasteResolutionDecision() => _options.PasteResourcesOption switch
        {
            PasteResourcesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<ResourceResolutionDecision>(false, ResourceResolutionDecision.KeepBothItems),
            PasteResourcesOptions.KeepBoth => new DefaultConflictResolutionDecision<ResourceResolutionDecision>(true, ResourceResolutionDecision.KeepBothItems),
            PasteResourcesOptions.KeepDonor => new DefaultConflictResolutionDecision<ResourceResolutionDecision>(true, ResourceResolutionDecision.KeepPasted),
            PasteResourcesOptions.KeepProject => new DefaultConflictResolutionDecision<ResourceResolutionDecision>(true, ResourceResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.PasteResourcesOption} is not a valid Resource Paste Decision")
        };
        
        /// <summary>
        /// Unlike the paste mapping, AlwaysAsk here presets KeepProjectItem, the same decision as
        /// AutoCurrent.
        /// </summary>
        private DefaultConflictResolutionDecision<ResourceResolutionDecision> GetDefaultResourceUpdateResolutionDecision() => _options.UpdateResourceOption switch
        {
            UpdateResourceOptions.AlwaysAsk => new DefaultConflictResolutionDecision<ResourceResolutionDecision>(false, ResourceResolutionDecision.KeepProjectItem),
            UpdateResourceOptions.KeepDonor => new DefaultConflictResolutionDecision<ResourceResolutionDecision>(true, ResourceResolutionDecision.KeepPasted),
            UpdateResourceOptions.KeepProject => new DefaultConflictResolutionDecision<ResourceResolutionDecision>(true, ResourceResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.UpdateResourceOption} is not a valid Resource Update Decision")
        };
        
        /// <summary>
        /// Only two options exist. AlwaysAsk presets UseCustomValue, while the single Auto option
        /// applies UseDefault.
        /// </summary>
        private DefaultConflictResolutionDecision<QuestionDefineResolutionDecision> GetDefaultResourceQuestionDefineDecision() => _options.ResourceQuestionDefinesOption switch
        {
            ResourceQuestionDefinesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<QuestionDefineResolutionDecision>(false, QuestionDefineResolutionDecision.UseCustomValue),
            ResourceQuestionDefinesOptions.UseDefault => new DefaultConflictResolutionDecision<QuestionDefineResolutionDecision>(true, QuestionDefineResolutionDecision.UseDefault),
            _ => throw new ExpertEstimationException($"{_options.ResourceQuestionDefinesOption} is not a valid Question Define Decision")
        };
        
        /// <summary>
        /// Same shape as the resource question-define mapping, but it reads the schedule option.
        /// </summary>
        private DefaultConflictResolutionDecision<QuestionDefineResolutionDecision> GetDefaultScheduleItemQuestionDefineDecision() => _options.ScheduleQuestionDefinesOption switch
        {
            ScheduleQuestionDefinesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<QuestionDefineResolutionDecision>(false, QuestionDefineResolutionDecision.UseCustomValue),
            ScheduleQuestionDefinesOptions.UseDefault => new DefaultConflictResolutionDecision<QuestionDefineResolutionDecision>(true, QuestionDefineResolutionDecision.UseDefault),
            _ => throw new ExpertEstimationException($"{_options.ScheduleQuestionDefinesOption} is not a valid Question Define Decision")
        };
        
        /// <summary>
        /// AlwaysAsk presets the same decision as AutoPasted: KeepPastedItem.
        /// </summary>
        private DefaultConflictResolutionDecision<CurrencyResolutionDecision> GetDefaultCurrencyResolutionDecision() => _options.CurrenciesOption switch
        {
            CurrenciesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<CurrencyResolutionDecision>(false, CurrencyResolutionDecision.KeepPastedItem),
            CurrenciesOptions.KeepPastedCurrencies => new DefaultConflictResolutionDecision<CurrencyResolutionDecision>(true, CurrencyResolutionDecision.KeepPastedItem),
            CurrenciesOptions.KeepProjectCurrencies => new DefaultConflictResolutionDecision<CurrencyResolutionDecision>(true, CurrencyResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.CurrenciesOption} is not a valid Currencies Decision")
        };
        
        /// <summary>
        /// In this mapping and the takeoff-set, metric, global-define, matrix-define and
        /// matrix-template mappings, AutoPasted gives KeepBothItems and AutoCurrent gives
        /// KeepProjectItem. AlwaysAsk presets KeepBothItems.
        /// </summary>
        private DefaultConflictResolutionDecision<TemplateResolutionDecision> GetDefaultResourceCalculationTemplateDecision() => _options.ResourceCalculationTemplateOption switch
        {
            ResourceCalculationTemplateOptions.AlwaysAsk => new DefaultConflictResolutionDecision<TemplateResolutionDecision>(false, TemplateResolutionDecision.KeepBothItems),
            ResourceCalculationTemplateOptions.KeepBothTemplates => new DefaultConflictResolutionDecision<TemplateResolutionDecision>(true, TemplateResolutionDecision.KeepBothItems),
            ResourceCalculationTemplateOptions.KeepProjectTemplates => new DefaultConflictResolutionDecision<TemplateResolutionDecision>(true, TemplateResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.ResourceCalculationTemplateOption} is not a valid Resource Calculation Template Decision")
        };
        
        /// <summary>
        /// Reads TakeOffSetsOption. This mapping can only produce KeepBothItems or KeepProjectItem,
        /// so any other member TakeOffSetResolutionDecision may have is never chosen here.
        /// AlwaysAsk presets KeepBothItems, so a caller that ignores the flag behaves as if
        /// KeepBoth had been chosen. For example, a stored KeepProject gives (true,
        /// KeepProjectItem).
        /// </summary>
        private DefaultConflictResolutionDecision<TakeOffSetResolutionDecision> GetDefaultTakeoffSetResolutionDecision() => _options.TakeOffSetsOption switch
        {
            TakeOffSetsOptions.AlwaysAsk => new DefaultConflictResolutionDecision<TakeOffSetResolutionDecision>(false, TakeOffSetResolutionDecision.KeepBothItems),
            TakeOffSetsOptions.KeepBoth => new DefaultConflictResolutionDecision<TakeOffSetResolutionDecision>(true, TakeOffSetResolutionDecision.KeepBothItems),
            TakeOffSetsOptions.KeepProject => new DefaultConflictResolutionDecision<TakeOffSetResolutionDecision>(true, TakeOffSetResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.TakeOffSetsOption} is not a valid Takeoff Sets Decision")
        };

        /// <summary>
        /// Same three-arm layout as the takeoff-set mapping, but it reads MetricsOption and builds
        /// MetricResolutionDecision values. For example, a stored KeepBoth gives (true,
        /// KeepBothItems), and an unlisted value throws with a message that names Metrics. Because
        /// the two options are stored separately, metrics and takeoff sets can resolve differently
        /// in the same result.
        /// </summary>
        private DefaultConflictResolutionDecision<MetricResolutionDecision> GetDefaultMetricResolutionDecision() => _options.MetricsOption switch
        {
            MetricsOptions.AlwaysAsk => new DefaultConflictResolutionDecision<MetricResolutionDecision>(false, MetricResolutionDecision.KeepBothItems),
            MetricsOptions.KeepBoth => new DefaultConflictResolutionDecision<MetricResolutionDecision>(true, MetricResolutionDecision.KeepBothItems),
            MetricsOptions.KeepProject => new DefaultConflictResolutionDecision<MetricResolutionDecision>(true, MetricResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.MetricsOption} is not a valid Metrics Decision")
        };
        
        /// <summary>
        /// Reads GlobalDefinesOption. The two automatic arms, KeepBothGlobalDefines and
        /// KeepProjectGlobalDefines, map to KeepBothItems and KeepProjectItem. AlwaysAsk presets
        /// KeepBothItems. Only these three named values are accepted, and anything else throws,
        /// which stops GetDefaultDecisions before it reaches the later getters.
        /// </summary>
        private DefaultConflictResolutionDecision<GlobalResolutionDecision> GetDefaultGlobalDefinesDecision() => _options.GlobalDefinesOption switch
        {
            GlobalDefinesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<GlobalResolutionDecision>(false, GlobalResolutionDecision.KeepBothItems),
            GlobalDefinesOptions.KeepBothGlobalDefines => new DefaultConflictResolutionDecision<GlobalResolutionDecision>(true, GlobalResolutionDecision.KeepBothItems),
            GlobalDefinesOptions.KeepProjectGlobalDefines => new DefaultConflictResolutionDecision<GlobalResolutionDecision>(true, GlobalResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.GlobalDefinesOption} is not a valid Global Define Decision")
        };
        
        /// <summary>
        /// AlwaysAsk presets Append, the same decision as AutoAppend.
        /// </summary>
        private DefaultConflictResolutionDecision<AppendOrReplaceDecision> GetDefaultAppendOrReplaceDecision() => _options.AppendOrReplaceOption switch
        {
            AppendOrReplaceOptions.AlwaysAsk => new DefaultConflictResolutionDecision<AppendOrReplaceDecision>(false, AppendOrReplaceDecision.Append),
            AppendOrReplaceOptions.Append => new DefaultConflictResolutionDecision<AppendOrReplaceDecision>(true, AppendOrReplaceDecision.Append),
            AppendOrReplaceOptions.Replace => new DefaultConflictResolutionDecision<AppendOrReplaceDecision>(true, AppendOrReplaceDecision.Replace),
            _ => throw new ExpertEstimationException($"{_options.AppendOrReplaceOption} is not a valid Append or Replace Decision")
        };

        /// <summary>
        /// AlwaysAsk presets IgnoreAllocations, the same decision as AutoIgnore.
        /// </summary>
        private DefaultConflictResolutionDecision<CodeAllocationDecision> GetDefaultCodeAllocationDecision() => _options.CodeAllocationsOption switch
        {
            CodeAllocationsOptions.AlwaysAsk => new DefaultConflictResolutionDecision<CodeAllocationDecision>(false, CodeAllocationDecision.IgnoreAllocations),
            CodeAllocationsOptions.Ignore => new DefaultConflictResolutionDecision<CodeAllocationDecision>(true, CodeAllocationDecision.IgnoreAllocations),
            CodeAllocationsOptions.Include => new DefaultConflictResolutionDecision<CodeAllocationDecision>(true, CodeAllocationDecision.IncludeAllocations),
            _ => throw new ExpertEstimationException($"{_options.CodeAllocationsOption} is not a valid Code Allocation Decision")
        };
        
        /// <summary>
        /// Reads MatrixDefinesOption and follows the same keep-both or keep-project layout. For
        /// example, a stored KeepProject gives (true, KeepProjectItem), and AlwaysAsk gives (false,
        /// KeepBothItems). This option is independent of GlobalDefinesOption, so global and matrix
        /// defines can resolve differently in one result.
        /// </summary>
        private DefaultConflictResolutionDecision<MatrixDefineResolutionDecision> GetDefaultMatrixDefinesDecision() => _options.MatrixDefinesOption switch
        {
            MatrixDefinesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<MatrixDefineResolutionDecision>(false, MatrixDefineResolutionDecision.KeepBothItems),
            MatrixDefinesOptions.KeepBoth => new DefaultConflictResolutionDecision<MatrixDefineResolutionDecision>(true, MatrixDefineResolutionDecision.KeepBothItems),
            MatrixDefinesOptions.KeepProject => new DefaultConflictResolutionDecision<MatrixDefineResolutionDecision>(true, MatrixDefineResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.MatrixDefinesOption} is not a valid Matrix Define Decision")
        };
        
        /// <summary>
        /// Reads MatrixTemplateOption. Its arms mirror the matrix-define mapping: KeepBoth gives
        /// KeepBothItems and KeepProject gives KeepProjectItem, with AlwaysAsk presetting
        /// KeepBothItems. The result uses MatrixTemplateResolutionDecision, a separate enum from
        /// the resource calculation template decision, even though the layout of the two mappings
        /// is the same.
        /// </summary>
        private DefaultConflictResolutionDecision<MatrixTemplateResolutionDecision> GetDefaultMatrixTemplateDecision() => _options.MatrixTemplateOption switch
        {
            MatrixTemplateOptions.AlwaysAsk => new DefaultConflictResolutionDecision<MatrixTemplateResolutionDecision>(false, MatrixTemplateResolutionDecision.KeepBothItems),
            MatrixTemplateOptions.KeepBoth => new DefaultConflictResolutionDecision<MatrixTemplateResolutionDecision>(true, MatrixTemplateResolutionDecision.KeepBothItems),
            MatrixTemplateOptions.KeepProject => new DefaultConflictResolutionDecision<MatrixTemplateResolutionDecision>(true, MatrixTemplateResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.MatrixTemplateOption} is not a valid Matrix Template Decision")
        };
        
        /// <summary>
        /// The resource and cost-schedule column options share one mapping. If either holds an
        /// unlisted value, the exception message shows only the value, not which of the two options
        /// held it.
        /// </summary>
        private DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision> GetDefaultResourceUserDefinedColumnDecision() => GetDefaultUserDefinedColumnDecision(_options.ResourceUserDefinedColumnsOption);
        /// <summary>
        /// Passes the cost-schedule option to the same helper as the resource column getter. The
        /// two options are still read independently, so for example a cost-schedule value of
        /// CreateMerge gives (true, CreateMerge) even while the resource column option is AlwaysAsk
        /// and gives (false, Discard). Changing the helper changes both results at once.
        /// </summary>
        private DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision> GetDefaultCostScheduleUserDefinedColumnDecision() => GetDefaultUserDefinedColumnDecision(_options.CostScheduleUserDefinedColumnsOption);

        /// <summary>
        /// AlwaysAsk presets Discard, the same decision as AutoDiscard. AutoCreate applies
        /// CreateMerge.
        /// </summary>
        private DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision> GetDefaultUserDefinedColumnDecision(UserDefinedColumnsOptions option) => option switch
        {
            UserDefinedColumnsOptions.AlwaysAsk => new DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision>(false, UserDefinedColumnResolutionDecision.Discard),
            UserDefinedColumnsOptions.CreateMerge => new DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision>(true, UserDefinedColumnResolutionDecision.CreateMerge),
            UserDefinedColumnsOptions.Discard => new DefaultConflictResolutionDecision<UserDefinedColumnResolutionDecision>(true, UserDefinedColumnResolutionDecision.Discard),
            _ => throw new ExpertEstimationException($"{option} is not a valid User Defined Column Decision")
        };
        
        /// <summary>
        /// AutoDiscard gives KeepProjectItem, and AlwaysAsk presets CreateOrMerge like AutoCreate.
        /// The paste mapping below uses its own option and enum but the same decisions.
        /// </summary>
        private DefaultConflictResolutionDecision<MatrixItemResolutionDecision> GetDefaultMatrixItemUpdateDecision() => _options.UpdateMatrixItemsOption switch
        {
            UpdateMatrixItemOptions.AlwaysAsk => new DefaultConflictResolutionDecision<MatrixItemResolutionDecision>(false, MatrixItemResolutionDecision.CreateOrMerge),
            UpdateMatrixItemOptions.KeepBoth => new DefaultConflictResolutionDecision<MatrixItemResolutionDecision>(true, MatrixItemResolutionDecision.CreateOrMerge),
            UpdateMatrixItemOptions.KeepProject => new DefaultConflictResolutionDecision<MatrixItemResolutionDecision>(true, MatrixItemResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.UpdateMatrixItemsOption} is not a valid Matrix Item Decision")
        };
        
        /// <summary>
        /// Reads PasteMatrixItemsOption, which is a different option and enum from the update
        /// mapping above. CreateMerge maps to CreateOrMerge and KeepProject maps to
        /// KeepProjectItem, and AlwaysAsk presets CreateOrMerge. Both mappings return the same
        /// generic type, so the compiler cannot catch a swap between
        /// DefaultMatrixItemUpdateDecision and DefaultMatrixItemPasteDecision.
        /// </summary>
        private DefaultConflictResolutionDecision<MatrixItemResolutionDecision> GetDefaultMatrixItemPasteDecision() => _options.PasteMatrixItemsOption switch
        {
            PasteMatrixItemOptions.AlwaysAsk => new DefaultConflictResolutionDecision<MatrixItemResolutionDecision>(false, MatrixItemResolutionDecision.CreateOrMerge),
            PasteMatrixItemOptions.CreateMerge => new DefaultConflictResolutionDecision<MatrixItemResolutionDecision>(true, MatrixItemResolutionDecision.CreateOrMerge),
            PasteMatrixItemOptions.KeepProject => new DefaultConflictResolutionDecision<MatrixItemResolutionDecision>(true, MatrixItemResolutionDecision.KeepProjectItem),
            _ => throw new ExpertEstimationException($"{_options.PasteMatrixItemsOption} is not a valid Matrix Item Decision")
        };
        
        /// <summary>
        /// Four options map to three decisions. AlwaysAsk and AutoDiscard both give KeepBothItems,
        /// AutoCurrent gives KeepProjectItem and AutoCopied gives KeepDonor. The update mapping and
        /// the two carbon-profile mappings use the same layout.
        /// </summary>
        private DefaultConflictResolutionDecision<CarbonFactorResolutionDecision> GetCarbonFactorsPasteDecision() => _options.PasteCarbonFactorsOption switch
        {
            PasteCarbonFactorsOptions.AlwaysAsk => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(false, CarbonFactorResolutionDecision.KeepBothItems),
            PasteCarbonFactorsOptions.KeepBothCarbonFactors => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(true, CarbonFactorResolutionDecision.KeepBothItems),
            PasteCarbonFactorsOptions.KeepProjectCarbonFactors => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(true, CarbonFactorResolutionDecision.KeepProjectItem),
            PasteCarbonFactorsOptions.KeepDonorCarbonFactors => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(true, CarbonFactorResolutionDecision.KeepDonor),
            _ => throw new ExpertEstimationException($"{_options.PasteCarbonFactorsOption} is not a valid Carbon Factors Decision")
        };
        
        /// <summary>
        /// Same four arms as the paste mapping, but it reads UpdateCarbonFactorsOption. The
        /// exception text is identical to the paste mapping's text, so only the interpolated value
        /// appears in the message. An enum value with no named member prints as its number, so a
        /// stored 7 would give "7 is not a valid Carbon Factors Decision", with nothing to show
        /// whether paste or update failed.
        /// </summary>
        private DefaultConflictResolutionDecision<CarbonFactorResolutionDecision> GetCarbonFactorsUpdateDecision() => _options.UpdateCarbonFactorsOption switch
        {
            UpdateCarbonFactorsOptions.AlwaysAsk => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(false, CarbonFactorResolutionDecision.KeepBothItems),
            UpdateCarbonFactorsOptions.KeepBothCarbonFactors => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(true, CarbonFactorResolutionDecision.KeepBothItems),
            UpdateCarbonFactorsOptions.KeepProjectCarbonFactors => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(true, CarbonFactorResolutionDecision.KeepProjectItem),
            UpdateCarbonFactorsOptions.KeepDonorCarbonFactors => new DefaultConflictResolutionDecision<CarbonFactorResolutionDecision>(true, CarbonFactorResolutionDecision.KeepDonor),
            _ => throw new ExpertEstimationException($"{_options.UpdateCarbonFactorsOption} is not a valid Carbon Factors Decision")
        };
        
        /// <summary>
        /// Reads PasteCarbonProfilesOption and returns CarbonProfileResolutionDecision values.
        /// KeepBothCarbonProfiles gives KeepBothItems, KeepProjectCarbonProfiles gives
        /// KeepProjectItem, and KeepDonorCarbonProfiles gives KeepDonor. AlwaysAsk presets
        /// KeepBothItems with a false flag. For example, a stored KeepDonorCarbonProfiles yields
        /// (true, KeepDonor).
        /// </summary>
        private DefaultConflictResolutionDecision<CarbonProfileResolutionDecision> GetCarbonProfilesPasteDecision() => _options.PasteCarbonProfilesOption switch
        {
            PasteCarbonProfilesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(false, CarbonProfileResolutionDecision.KeepBothItems),
            PasteCarbonProfilesOptions.KeepBothCarbonProfiles => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(true, CarbonProfileResolutionDecision.KeepBothItems),
            PasteCarbonProfilesOptions.KeepProjectCarbonProfiles => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(true, CarbonProfileResolutionDecision.KeepProjectItem),
            PasteCarbonProfilesOptions.KeepDonorCarbonProfiles => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(true, CarbonProfileResolutionDecision.KeepDonor),
            _ => throw new ExpertEstimationException($"{_options.PasteCarbonProfilesOption} is not a valid Carbon Profile Decision")
        };
        
        /// <summary>
        /// This is the last getter that GetDefaultDecisions runs. It reads
        /// UpdateCarbonProfilesOption with the same arms as the profile paste mapping. If it
        /// throws, all the work done by the earlier getters is discarded along with the partly
        /// built object, and the caller receives only the exception.
        /// </summary>
        private DefaultConflictResolutionDecision<CarbonProfileResolutionDecision> GetCarbonProfilesUpdateDecision() => _options.UpdateCarbonProfilesOption switch
        {
            UpdateCarbonProfilesOptions.AlwaysAsk => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(false, CarbonProfileResolutionDecision.KeepBothItems),
            UpdateCarbonProfilesOptions.KeepBothCarbonProfiles => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(true, CarbonProfileResolutionDecision.KeepBothItems),
            UpdateCarbonProfilesOptions.KeepProjectCarbonProfiles => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(true, CarbonProfileResolutionDecision.KeepProjectItem),
            UpdateCarbonProfilesOptions.KeepDonorCarbonProfiles => new DefaultConflictResolutionDecision<CarbonProfileResolutionDecision>(true, CarbonProfileResolutionDecision.KeepDonor),
            _ => throw new ExpertEstimationException($"{_options.UpdateCarbonProfilesOption} is not a valid Carbon Profile Decision")
        };

        /// <summary>
        /// Reloads the option snapshot that every getter reads. Called once from the constructor
        /// and again on each OptionsUpdatedClientMessage.
        /// </summary>
        private void SetOptions()
        {
            // Reads the whole OptionsModel and keeps only its ConflictResolutionOptions part, so
            // later changes to other parts of OptionsModel never reach this class.
            var userOptions = _userSettingsProvider.GetSetting<OptionsModel>(m => m.Options);
            // The field is replaced in a single assignment, with no merging with the previous
            // snapshot, so an option missing from the new model cannot keep its old value. A null
            // ConflictResolutionOptions is stored without any check. The next GetDefaultDecisions
            // call would then fail at its first read of _options.DontShowModal.
            _options = userOptions.ConflictResolutionOptions;
        }

        /// <summary>
        /// The message content is ignored. Every update triggers a full reload, so it makes no
        /// difference which option changed.
        /// </summary>
        public void Handle(OptionsUpdatedClientMessage message) => SetOptions();
    }
}
