/*
 * Exposes the project's formatting colours as nullable WPF Color properties that read straight
 * through to the FormattingModel held by an injected IFormattingProvider. None of the getters
 * raises its own change notification. When a ProjectFormattingPropertiesUpdatedClientMessage is
 * handled, one all-properties notification makes every binding re-read, and the getters then show
 * whatever model the provider holds at that point. ToFormattingDto copies the same getters into a
 * FormattingDto, so an exported DTO matches what bindings would show at the moment of the call.
 * The provider must hold a model before any colour is read.
 */
using System.Windows.Media;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Formatting;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Formatting;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    /// <summary>
    /// Read-only view of the project's colours for binding. Every getter reads the provider's
    /// current model, so the view model holds no colour state of its own.
    /// </summary>
    public class FormattingViewModel : PropertyChangedBaseEx, IHandle<ProjectFormattingPropertiesUpdatedClientMessage>, IFormattingProperties
    {
        /// <summary>
        /// This is the view model's only field. Nothing here checks it for null, so a null
        /// provider, or a provider whose FormattingModel is null, makes the first colour read throw
        /// a NullReferenceException; construction itself succeeds either way.
        /// </summary>
        private readonly IFormattingProvider _formattingProvider;

        /// <summary>
        /// The constructor reads no colour, so the view model can be built before the provider has
        /// a model, as long as nothing reads or binds a colour until it has one.
        /// </summary>
        public FormattingViewModel(IFormattingProvider formattingProvider)
        {
            // Only the provider is kept, never the model itself. Storing the model here would
            // freeze the colours at construction, and Handle's notification would then re-read
            // stale values.
            _formattingProvider = formattingProvider;
        }

        /// <summary>
        /// Looked up on each access rather than stored, so if the provider swaps in a new
        /// FormattingModel, every getter follows it without re-creating this view model.
        /// </summary>
        private FormattingModel Model => _formattingProvider.FormattingModel;
        /// <summary>
        /// A null colour is passed through unchanged to bindings and to the DTO.
        /// </summary>
        public Color? ParentHighlight => Model.ParentHighlight;
        /// <summary>
        /// ChildHighlight and SumHighlight continue the highlight set that ParentHighlight starts.
        /// A binding to any of them updates only when Handle raises its all-properties
        /// notification, because no setter exists to raise a narrower one.
        /// </summary>
        public Color? ChildHighlight => Model.ChildHighlight;
        public Color? SumHighlight => Model.SumHighlight;
        /// <summary>
        /// These are the cost schedule colours: a formula highlight, then four state foregrounds
        /// and two item foregrounds. Each getter looks up the provider's model separately, so
        /// reading the whole group costs one provider lookup per property rather than one for the
        /// group.
        /// </summary>
        public Color? CostScheduleFormulaHighlight => Model.CostScheduleFormulaHighlight;
        public Color? CostScheduleStateUnfinishedForeground => Model.CostScheduleStateUnfinishedForeground;
        public Color? CostScheduleStateCheckForeground => Model.CostScheduleStateCheckForeground;
        public Color? CostScheduleStateFinishedForeground => Model.CostScheduleStateFinishedForeground;
        public Color? CostScheduleStateIsQuotedForeground => Model.CostScheduleStateIsQuotedForeground;
        public Color? CostScheduleProvisionalItemForeground => Model.CostScheduleProvisionalItemForeground;
        public Color? CostScheduleStandardItemForeground => Model.CostScheduleStandardItemForeground;
        /// <summary>
        /// These are the cost estimate colours: three highlights followed by one foreground for
        /// each of six resource types, from labour to group. Nothing links them to the resource
        /// state colours below, so a resource's type and its state each get an independently chosen
        /// colour.
        /// </summary>
        public Color? CostEstimateFormulaHighlight => Model.CostEstimateFormulaHighlight;
        public Color? CostEstimateDefineHighlight => Model.CostEstimateDefineHighlight;
        public Color? CostEstimateSummationHighlight => Model.CostEstimateSummationHighlight;
        public Color? CostEstimateLabourResourceTypeForeground => Model.CostEstimateLabourResourceTypeForeground;
        public Color? CostEstimateMaterialResourceTypeForeground => Model.CostEstimateMaterialResourceTypeForeground;
        public Color? CostEstimatePlantResourceTypeForeground => Model.CostEstimatePlantResourceTypeForeground;
        public Color? CostEstimateSubcontractResourceTypeForeground => Model.CostEstimateSubcontractResourceTypeForeground;
        public Color? CostEstimateOtherResourceTypeForeground => Model.CostEstimateOtherResourceTypeForeground;
        public Color? CostEstimateGroupResourceTypeForeground => Model.CostEstimateGroupResourceTypeForeground;
        /// <summary>
        /// These are the resource state foregrounds, six states from plugged to finished.
        /// Unfinished, check and finished also appear under the cost schedule and rate-only names,
        /// and each is a separate value, so changing one in the model leaves the others as they
        /// were.
        /// </summary>
        public Color? ResourceStatePluggedForeground => Model.ResourceStatePluggedForeground;
        public Color? ResourceStateUnpluggedForeground => Model.ResourceStateUnpluggedForeground;
        public Color? ResourceStateConfirmedForeground => Model.ResourceStateConfirmedForeground;
        public Color? ResourceStateUnfinishedForeground => Model.ResourceStateUnfinishedForeground;
        public Color? ResourceStateCheckForeground => Model.ResourceStateCheckForeground;
        public Color? ResourceStateFinishedForeground => Model.ResourceStateFinishedForeground;
        /// <summary>
        /// Like every getter here it takes no input, so it returns the same colour whichever
        /// formula is selected. Choosing the cells it applies to happens outside this class.
        /// </summary>
        public Color? FocusedBySelectedFormulaForeground => Model.FocusedBySelectedFormulaForeground;
        public Color? TakeOffFormulaHighlight => Model.TakeOffFormulaHighlight;
        public Color? TakeOffSummationHighlight => Model.TakeOffSummationHighlight;
        /// <summary>
        /// This class only supplies the four percentage colours. Deciding which one a given
        /// allocation percentage uses happens wherever they are bound.
        /// </summary>
        public Color? SpreadAllocationPercentageAboveHundredForeground => Model.SpreadAllocationPercentageAboveHundredForeground;
        public Color? SpreadAllocationPercentageHundredForeground => Model.SpreadAllocationPercentageHundredForeground;
        public Color? SpreadAllocationPercentagePositiveForeground => Model.SpreadAllocationPercentagePositiveForeground;
        public Color? SpreadAllocationPercentageNegativeForeground => Model.SpreadAllocationPercentageNegativeForeground;
        /// <summary>
        /// The positive and negative pairs for the project summary and for project messages are
        /// separate properties, so the two areas can use different colours for the same sign.
        /// </summary>
        public Color? ProjectSummaryPositiveValueForeground => Model.ProjectSummaryPositiveValueForeground;
        public Color? ProjectSummaryNegativeValueForeground => Model.ProjectSummaryNegativeValueForeground;
        public Color? ProjectMessagesPositiveValueForeground => Model.ProjectMessagesPositiveValueForeground;
        public Color? ProjectMessagesNegativeValueForeground => Model.ProjectMessagesNegativeValueForeground;
        /// <summary>
        /// The metric and resource calculations each have a formula and summation highlight, in the
        /// same pattern as the take-off pair above. Each value is read and exported on its own.
        /// </summary>
        public Color? MetricCalculationFormulaHighlight => Model.MetricCalculationFormulaHighlight;
        public Color? MetricCalculationSummationHighlight => Model.MetricCalculationSummationHighlight;
        public Color? ResourceCalculationFormulaHighlight => Model.ResourceCalculationFormulaHighlight;
        public Color? ResourceCalculationSummationHighlight => Model.ResourceCalculationSummationHighlight;
        /// <summary>
        /// Good and bad cells each have a background and a foreground. Either member of a pair can
        /// be null on its own, so one can be set without the other.
        /// </summary>
        public Color? CellBadBackground => Model.CellBadBackground;
        public Color? CellBadForeground => Model.CellBadForeground;
        public Color? CellGoodBackground => Model.CellGoodBackground;
        public Color? CellGoodForeground => Model.CellGoodForeground;
        /// <summary>
        /// Like the rest, these rate-only foregrounds reach bindings only after Handle's
        /// notification and reach a DTO only through ToFormattingDto.
        /// </summary>
        public Color? CheckRateOnlyForeground => Model.CheckRateOnlyForeground;
        public Color? FinishedRateOnlyForeground => Model.FinishedRateOnlyForeground;
        public Color? UnfinishedRateOnlyForeground => Model.UnfinishedRateOnlyForeground;
        /// <summary>
        /// Builds a new DTO from the values current at the time of the call. A colour added above
        /// reaches the DTO only if it is also assigned here, because no mapping is generated.
        /// </summary>
        public FormattingDto ToFormattingDto()
        {
            // Every colour getter above is assigned here, though not in declaration order, which
            // has no effect. Each assignment calls its getter and so re-reads the provider's
            // model; if the provider replaced its model while this initializer ran, the DTO could
            // hold values from two models. Color is a struct, so the DTO holds copies, and later
            // model changes do not reach a DTO already returned.
            return new FormattingDto
            {
                ParentHighlight = ParentHighlight,
                SumHighlight = SumHighlight,
                CostScheduleFormulaHighlight = CostScheduleFormulaHighlight,
                CostScheduleStateUnfinishedForeground = CostScheduleStateUnfinishedForeground,
                CostScheduleStateCheckForeground = CostScheduleStateCheckForeground,
                CostScheduleStateFinishedForeground = CostScheduleStateFinishedForeground,
                CostScheduleStateIsQuotedForeground = CostScheduleStateIsQuotedForeground,
                CostScheduleProvisionalItemForeground = CostScheduleProvisionalItemForeground,
                CostScheduleStandardItemForeground = CostScheduleStandardItemForeground,
                ChildHighlight = ChildHighlight,
                CostEstimateFormulaHighlight = CostEstimateFormulaHighlight,
                CostEstimateDefineHighlight = CostEstimateDefineHighlight,
                CostEstimateSummationHighlight = CostEstimateSummationHighlight,
                CostEstimateLabourResourceTypeForeground = CostEstimateLabourResourceTypeForeground,
                CostEstimateMaterialResourceTypeForeground = CostEstimateMaterialResourceTypeForeground,
                CostEstimatePlantResourceTypeForeground = CostEstimatePlantResourceTypeForeground,
                CostEstimateSubcontractResourceTypeForeground = CostEstimateSubcontractResourceTypeForeground,
                CostEstimateOtherResourceTypeForeground = CostEstimateOtherResourceTypeForeground,
                CostEstimateGroupResourceTypeForeground = CostEstimateGroupResourceTypeForeground,
                ResourceStatePluggedForeground = ResourceStatePluggedForeground,
                ResourceStateUnpluggedForeground = ResourceStateUnpluggedForeground,
                ResourceStateConfirmedForeground = ResourceStateConfirmedForeground,
                ResourceStateUnfinishedForeground = ResourceStateUnfinishedForeground,
                ResourceStateCheckForeground = ResourceStateCheckForeground,
                ResourceStateFinishedForeground = ResourceStateFinishedForeground,
                ProjectSummaryPositiveValueForeground = ProjectSummaryPositiveValueForeground,
                ProjectSummaryNegativeValueForeground = ProjectSummaryNegativeValueForeground,
                FocusedBySelectedFormulaForeground = FocusedBySelectedFormulaForeground,
                SpreadAllocationPercentageAboveHundredForeground = SpreadAllocationPercentageAboveHundredForeground,
                SpreadAllocationPercentageHundredForeground = SpreadAllocationPercentageHundredForeground,
                SpreadAllocationPercentagePositiveForeground = SpreadAllocationPercentagePositiveForeground,
                SpreadAllocationPercentageNegativeForeground = SpreadAllocationPercentageNegativeForeground,
                ProjectMessagesPositiveValueForeground = ProjectMessagesPositiveValueForeground,
                ProjectMessagesNegativeValueForeground = ProjectMessagesNegativeValueForeground,
                TakeOffFormulaHighlight = TakeOffFormulaHighlight,
                TakeOffSummationHighlight = TakeOffSummationHighlight,
                CellBadBackground = CellBadBackground,
                CellBadForeground = CellBadForeground,
                CellGoodBackground = CellGoodBackground,
                CellGoodForeground = CellGoodForeground,
                MetricCalculationFormulaHighlight = MetricCalculationFormulaHighlight,
                MetricCalculationSummationHighlight = MetricCalculationSummationHighlight,
                ResourceCalculationFormulaHighlight = ResourceCalculationFormulaHighlight,
                ResourceCalculationSummationHighlight = ResourceCalculationSummationHighlight,
                CheckRateOnlyForeground = CheckRateOnlyForeground,
                FinishedRateOnlyForeground = FinishedRateOnlyForeground,
                UnfinishedRateOnlyForeground = UnfinishedRateOnlyForeground
            };
        }

        /// <summary>
        /// Delegate type for creating a fresh instance without passing arguments.
        /// </summary>
        public delegate FormattingViewModel Factory();

        /// <summary>
        /// Sent when the project's formatting properties change. Because the getters already read
        /// through to the model, only a change notification is needed here.
        /// </summary>
        public void Handle(ProjectFormattingPropertiesUpdatedClientMessage message)
        {
            // A null property name tells WPF that every property changed, so all colour bindings
            // re-read in one pass instead of one notification each. The cast selects the
            // string-name overload.
            NotifyOfPropertyChange((string)null);
        }
    }
}
