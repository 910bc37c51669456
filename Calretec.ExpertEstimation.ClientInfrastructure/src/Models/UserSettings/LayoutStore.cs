/*
 * Keeps a flat list of view layout objects that XmlSerializer can write and read back, with each
 * item stored under an element name chosen by its runtime type. Callers look layouts up by view id
 * or by specific id. They store layouts through AddLayoutForViewId, which adds or replaces a
 * top-level layout keyed by view id. A layout implementing IAmASpecificIdViewLayoutModel is
 * instead filed inside the nested IdSpecificViewLayoutModels.Layouts of the parent layout already
 * held for that view id. The parent must therefore be added before any specific-id layout under
 * it, and adding under an existing parent needs the overwrite flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    /// <summary>
    /// Container for saved layouts that XmlSerializer turns to and from XML; it relies on the
    /// public parameterless constructor and the public Layouts field below to rebuild an instance.
    /// </summary>
    public class LayoutStore
    {
        /// <summary>
        /// Each XmlArrayItem pairs an element name with one concrete layout type, so the serializer
        /// writes each list item as that element and, when reading, creates that type from the
        /// element's name. Because the list is typed as object, an item whose exact runtime type is
        /// absent from this set cannot be serialized. The element names form the contract with
        /// stored XML: renaming one means XML written with the old name no longer maps to its type.
        /// The plain "vlm" entry maps the base ViewLayoutModel itself.
        /// </summary>
        [XmlArrayItem(ElementName = "aboutvlm", Type = typeof(AboutViewLayoutModel))]
        [XmlArrayItem(ElementName = "activitiesvlm", Type = typeof(ActivitiesViewLayoutModel))]
        [XmlArrayItem(ElementName = "anticipatedvaluesanalysiscontentspecificidvlm", Type = typeof(AnticipatedValueAnalysisContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "anticipatedvaluesanalysiscontentvlm", Type = typeof(AnticipatedValueAnalysisContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "anticipatedvaluesanalysisoptionsspecificidvlm", Type = typeof(AnticipatedValueAnalysisOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "anticipatedvaluesanalysisoptionsvlm", Type = typeof(AnticipatedValueAnalysisOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "anticipatedvaluesanalysisspecificidvlm", Type = typeof(AnticipatedValueAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "anticipatedvaluesanalysisvlm", Type = typeof(AnticipatedValueAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "carbonfactorsvlm", Type = typeof(CarbonFactorsViewLayoutModel))]
        [XmlArrayItem(ElementName = "carbonprofilesvlm", Type = typeof(CarbonProfilesViewLayoutModel))]
        [XmlArrayItem(ElementName = "cashflowgraphcontentvlm", Type = typeof(CashFlowGraphContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "cashflowgraphoptionsvlm", Type = typeof(CashFlowGraphOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "cashflowgraphvlm", Type = typeof(CashFlowGraphViewLayoutModel))]
        [XmlArrayItem(ElementName = "cashflowresultsvlm", Type = typeof(CashFlowResultsViewLayoutModel))]
        [XmlArrayItem(ElementName = "cashflowscenariolistvlm", Type = typeof(CashFlowScenarioListViewLayoutModel))]
        [XmlArrayItem(ElementName = "comparisondetailsvlm", Type = typeof(ComparisonDetailsViewLayoutModel))]
        [XmlArrayItem(ElementName = "calculationsheetdvlm", Type = typeof(CalculationSheetViewLayoutModel))]
        [XmlArrayItem(ElementName = "codedetailvlm", Type = typeof(CodeDetailViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeflowcontentspecificidvlm", Type = typeof(CodeFlowAnalysisContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeflowcontentvlm", Type = typeof(CodeFlowAnalysisContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeflowoptionsspecificidvlm", Type = typeof(CodeFlowAnalysisOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeflowoptionsvlm", Type = typeof(CodeFlowAnalysisOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeflowspecificidvlm", Type = typeof(CodeFlowAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeflowvlm", Type = typeof(CodeFlowAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeintersectioncontentspecificidvlm", Type = typeof(CodeIntersectionContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeintersectioncontentvlm", Type = typeof(CodeIntersectionContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeintersectionoptionsspecificidvlm", Type = typeof(CodeIntersectionOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeintersectionoptionsvlm", Type = typeof(CodeIntersectionOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeintersectionspecificidvlm", Type = typeof(CodeIntersectionSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "codeintersectionvlm", Type = typeof(CodeIntersectionViewLayoutModel))]
        [XmlArrayItem(ElementName = "codesetsvlm", Type = typeof(CodeSetsViewLayoutModel))]
        [XmlArrayItem(ElementName = "costflowcontentspecificidvlm", Type = typeof(CostFlowContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "costflowcontentvlm", Type = typeof(CostFlowContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "costflowoptionsspecificidvlm", Type = typeof(CostFlowOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "costflowoptionsvlm", Type = typeof(CostFlowOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "costflowspecificidvlm", Type = typeof(CostFlowSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "costflowvlm", Type = typeof(CostFlowViewLayoutModel))]
        [XmlArrayItem(ElementName = "currentconnectedclientsvlm", Type = typeof(CurrentConnectedClientsViewLayoutModel))]
        [XmlArrayItem(ElementName = "currencyanalysiscontentspecificidvlm", Type = typeof(CurrencyAnalysisContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "currencyanalysiscontentvlm", Type = typeof(CurrencyAnalysisContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "currencyanalysisoptionsspecificidvlm", Type = typeof(CurrencyAnalysisOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "currencyanalysisoptionsvlm", Type = typeof(CurrencyAnalysisOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "currencyanalysisspecificidvlm", Type = typeof(CurrencyAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "currencyanalysisvlm", Type = typeof(CurrencyAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "datarelayanalyseprojectvlm", Type = typeof(DataRelayAnalyseProjectViewLayoutModel))]
        [XmlArrayItem(ElementName = "datarelaylocalitemsvlm", Type = typeof(DataRelayLocalItemsViewLayoutModel))]
        [XmlArrayItem(ElementName = "datarelsourceitemsvlm", Type = typeof(DataRelaySourceItemsViewLayoutModel))]
        [XmlArrayItem(ElementName = "directcostestimatecodeallocationvlm", Type = typeof(DirectCostEstimateCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "directcostquantitiesovertimevlm", Type = typeof(DirectCostQuantitiesOverTimeViewLayoutModel))]
        [XmlArrayItem(ElementName = "directcostscheduleitemcodeallocationvlm", Type = typeof(DirectCostScheduleItemCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "directcostscheduleitemcostestimatevlm", Type = typeof(DirectCostScheduleItemCostEstimateViewLayoutModel))]
        [XmlArrayItem(ElementName = "directcostschedulespreadallocationsvlm", Type = typeof(DirectCostScheduleSpreadAllocationsViewLayoutModel))]
        [XmlArrayItem(ElementName = "directcostschedulevlm", Type = typeof(DirectCostScheduleViewLayoutModel))]
        [XmlArrayItem(ElementName = "escalationscheduleitemanalysiscontentspecificidvlm", Type = typeof(EscalationScheduleItemAnalysisContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "escalationscheduleitemanalysiscontentvlm", Type = typeof(EscalationScheduleItemAnalysisContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "escalationscheduleitemanalysisoptionsspecificidvlm", Type = typeof(EscalationScheduleItemAnalysisOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "escalationscheduleitemanalysisoptionsvlm", Type = typeof(EscalationScheduleItemAnalysisOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "escalationscheduleitemanalysisspecificidvlm", Type = typeof(EscalationScheduleItemAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "escalationscheduleitemanalysisvlm", Type = typeof(EscalationScheduleItemAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "globaldefinesusagetreevlm", Type = typeof(GlobalDefinesUsageTreeViewLayoutModel))]
        [XmlArrayItem(ElementName = "groupresourcecostestimatecodeallocationvlm", Type = typeof(GroupResourceCostEstimateCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "groupresourcecostestimatevlm", Type = typeof(GroupResourceCostEstimateViewLayoutModel))]
        [XmlArrayItem(ElementName = "groupresourceestimatequestiondefinevlm", Type = typeof(GroupResourceEstimateQuestionDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "individualresourceflowgraphcontentvlm", Type = typeof(IndividualResourceFlowGraphContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "individualresourceflowgraphoptionsvlm", Type = typeof(IndividualResourceFlowGraphOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "individualresourceflowgraphvlm", Type = typeof(IndividualResourceFlowGraphViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowcontentindividualresourcesspecificidvlm", Type = typeof(IndividualResourceFlowContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowcontentindividualresourcesvlm", Type = typeof(IndividualResourceFlowContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixdefinesitemsvlm", Type = typeof(MatrixDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixcostestimatetemplatesvlm", Type = typeof(MatrixCostEstimateTemplatesViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixcostestimatetemplatevlm", Type = typeof(MatrixCostEstimateTemplateViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixattributesvlm", Type = typeof(MatrixAttributesViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixdetailsvlm", Type = typeof(MatrixDetailViewLayoutModel))]
        [XmlArrayItem(ElementName = "matricesvlm", Type = typeof(MatricesViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixitemusagetreevlm", Type = typeof(MatrixItemUsageTreeViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixtemplatecostestimatecodeallocationvlm", Type = typeof(MatrixTemplateCostEstimateCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixtemplatecodeallocationvlm", Type = typeof(MatrixTemplateCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "metriccalculationsheetsvlm", Type = typeof(MetricCalculationSheetViewLayoutModel))]
        [XmlArrayItem(ElementName = "metriclistvlm", Type = typeof(MetricListViewLayoutModel))]
        [XmlArrayItem(ElementName = "newprojectvlm", Type = typeof(NewProjectViewLayoutModel))]
        [XmlArrayItem(ElementName = "overheadcostestimatecodeallocationvlm", Type = typeof(OverheadCostEstimateCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "overheadcostquantitiesovertimevlm", Type = typeof(OverheadCostQuantitiesOverTimeViewLayoutModel))]
        [XmlArrayItem(ElementName = "overheadcostscheduleitemcodeallocationvlm", Type = typeof(OverheadCostScheduleItemCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "overheadcostscheduleitemcostestimatevlm", Type = typeof(OverheadCostScheduleItemCostEstimateViewLayoutModel))]
        [XmlArrayItem(ElementName = "overheadcostschedulevlm", Type = typeof(OverheadCostScheduleViewLayoutModel))]
        [XmlArrayItem(ElementName = "overheadscheduleitemmanageddefinesviewlayoutmoodel", Type = typeof(OverheadScheduleManagedDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "penaltyrateclassificationsvlm", Type = typeof(PenaltyRateClassificationsViewLayoutModel))]
        [XmlArrayItem(ElementName = "piechartanalysiscontentspecificidvlm", Type = typeof(PieChartContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "piechartanalysiscontentvlm", Type = typeof(PieChartContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "piechartanalysisoptionsspecificidvlm", Type = typeof(PieChartOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "piechartanalysisoptionsvlm", Type = typeof(PieChartOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "piechartanalysisspecificidvlm", Type = typeof(PieChartAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "piechartanalysisvlm", Type = typeof(PieChartAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectanalysiscontentspecificidvlm", Type = typeof(ProjectAnalysisContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectanalysiscontentvlm", Type = typeof(ProjectAnalysisContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectanalysisoptionsspecificidvlm", Type = typeof(ProjectAnalysisOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectanalysisoptionsvlm", Type = typeof(ProjectAnalysisOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectanalysisspecificidvlm", Type = typeof(ProjectAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectanalysisvlm", Type = typeof(ProjectAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsvlm", Type = typeof(ProjectsViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectmessagesvlm", Type = typeof(ProjectMessagesViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsummaryvlm", Type = typeof(ProjectSummaryViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsavepointsanalysiscontentspecificidvlm", Type = typeof(ProjectSavePointsAnalysisContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsavepointsanalysiscontentvlm", Type = typeof(ProjectSavePointsAnalysisContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsavepointsanalysisoptionsspecificidvlm", Type = typeof(ProjectSavePointsAnalysisOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsavepointsanalysisoptionsvlm", Type = typeof(ProjectSavePointsAnalysisOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsavepointsanalysisspecificidvlm", Type = typeof(ProjectSavePointsAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsavepointsanalysisvlm", Type = typeof(ProjectSavePointsAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "projectsavepointsvlm", Type = typeof(ProjectSavePointsViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomaprisonlistvlm", Type = typeof(QuotationComparisonsViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomparisonanalysisspecificidvlm", Type = typeof(ResultsAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomparisonanalysisvlm", Type = typeof(ResultsAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomparisondetailsvlm", Type = typeof(QuotationComparisonDetailViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomparisonmanageddefinesviewlayoutmoodel", Type = typeof(QuotationComparisonQuotationManagedDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomparisonquotespecificidvlm", Type = typeof(QuotationComparisonQuoteSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomparisonquotevlm", Type = typeof(QuotationComparisonQuoteViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotationcomparisonresourcesvlm", Type = typeof(QuotationComparisonResourcesViewLayoutModel))]
        [XmlArrayItem(ElementName = "quotecostestimatevlm", Type = typeof(QuoteCostEstimateViewLayoutModel))]
        [XmlArrayItem(ElementName = "removereportconfigurationsviewlayoutmoodel", Type = typeof(RemoveReportConfigurationsViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourcecalculationsheetmanageddefinesviewlayoutmoodel", Type = typeof(ResourceCalculationSheetManagedDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourcecalculationtemplatesvlm", Type = typeof(ResourceCalculationTemplatesViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourcecodeallocationvlm", Type = typeof(ResourceCodeAllocationViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceexplorervlm", Type = typeof(ResourceExplorerViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowcontentspecificidvlm", Type = typeof(ResourceFlowContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowcontentvlm", Type = typeof(ResourceFlowContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowoptionsspecificidvlm", Type = typeof(ResourceFlowOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowoptionsvlm", Type = typeof(ResourceFlowOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowspecificidvlm", Type = typeof(ResourceFlowSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowvlm", Type = typeof(ResourceFlowViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceusagetreevlm", Type = typeof(ResourceUsageTreeViewLayoutModel))]
        [XmlArrayItem(ElementName = "scheduleestimatequestiondefinevlm", Type = typeof(ScheduleEstimateQuestionDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "searchvlm", Type = typeof(SearchViewLayoutModel))]
        [XmlArrayItem(ElementName = "spreadallocationsvlm", Type = typeof(SpreadAllocationsViewLayoutModel))]
        [XmlArrayItem(ElementName = "spreadgroupnominationvlm", Type = typeof(SpreadGroupNominationViewLayoutModel))]
        [XmlArrayItem(ElementName = "spreadnominationsvlm", Type = typeof(SpreadNominationsViewLayoutModel))]
        [XmlArrayItem(ElementName = "spreadresultsvlm", Type = typeof(SpreadResultsViewLayoutModel))]
        [XmlArrayItem(ElementName = "spreadgroupvlm", Type = typeof(SpreadGroupViewLayoutModel))]
        [XmlArrayItem(ElementName = "spreadsheetdefinesvlm", Type = typeof(SpreadsheetDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "spreadsheetsvlm", Type = typeof(SpreadsheetsViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractorcomparisonitemsvlm", Type = typeof(SubcontractorComparisonItemsViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractorcomparisonanalysisvlm", Type = typeof(SubcontractorComparisonAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractorcomparisonanalysisspecificidvlm", Type = typeof(SubcontractorComparisonAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractorcomparisonlistvlm", Type = typeof(SubcontractorComparisonsViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractorcostestimatevlm", Type = typeof(SubcontractorCostEstimateViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractordetailspecificidvlm", Type = typeof(SubcontractorDetailsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractordetailsvlm", Type = typeof(SubcontractorDetailsViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractormanageddefinesviewlayoutmoodel", Type = typeof(SubcontractorComparisonIndependentCostEstimateManagedDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractoritemcostestimatevlm", Type = typeof(SubcontractorItemCostEstimateViewLayoutModel))]
        [XmlArrayItem(ElementName = "subcontractoritemmanageddefinesviewlayoutmoodel", Type = typeof(SubcontractorItemManagedDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "summarisedresourceflowgraphcontentvlm", Type = typeof(SummarisedResourceFlowGraphContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "summarisedresourceflowgraphoptionsvlm", Type = typeof(SummarisedResourceFlowGraphOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "summarisedresourceflowgraphvlm", Type = typeof(SummarisedResourceFlowGraphViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowcontentsummarisedresourcesspecificidvlm", Type = typeof(SummarisedResourceFlowContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "resourceflowcontentsummarisedresourcesvlm", Type = typeof(SummarisedResourceFlowContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "syncbaseresourceratesvlm", Type = typeof(SyncBaseResourceRatesViewLayoutModel))]
        [XmlArrayItem(ElementName = "takeoffsetsvlm", Type = typeof(TakeOffSetsViewLayoutModel))]
        [XmlArrayItem(ElementName = "takeoffattributesvlm", Type = typeof(TakeOffAttributesViewLayoutModel))]
        [XmlArrayItem(ElementName = "takeoffvlm", Type = typeof(TakeOffViewLayoutModel))]
        [XmlArrayItem(ElementName = "templatecalendarvlm", Type = typeof(TemplateCalendarViewLayoutModel))]
        [XmlArrayItem(ElementName = "todolistvlm", Type = typeof(TodoListViewLayoutModel))]
        [XmlArrayItem(ElementName = "usercolumnanalysiscontentspecificidvlm", Type = typeof(UserColumnContentSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "usercolumnanalysiscontentvlm", Type = typeof(UserColumnContentViewLayoutModel))]
        [XmlArrayItem(ElementName = "usercolumnanalysisoptionsspecificidvlm", Type = typeof(UserColumnOptionsSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "usercolumnanalysisoptionsvlm", Type = typeof(UserColumnOptionsViewLayoutModel))]
        [XmlArrayItem(ElementName = "usercolumnanalysisspecificidvlm", Type = typeof(UserColumnAnalysisSpecificIdViewLayoutModel))]
        [XmlArrayItem(ElementName = "usercolumnanalysisvlm", Type = typeof(UserColumnAnalysisViewLayoutModel))]
        [XmlArrayItem(ElementName = "vlm", Type = typeof(ViewLayoutModel))]
        [XmlArrayItem(ElementName = "welcomevlm", Type = typeof(WelcomeViewLayoutModel))]
        [XmlArrayItem(ElementName = "matrixitemmanageddefinesviewlayoutmoodel", Type = typeof(MatrixItemManagedDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "directscheduleitemmanageddefinesviewlayoutmoodel", Type = typeof(DirectScheduleItemManagedDefinesViewLayoutModel))]
        [XmlArrayItem(ElementName = "groupresourcemanageddefinesviewlayoutmoodel", Type = typeof(GroupResourceManagedDefinesViewLayoutModel))]
        public List<object> Layouts;

        public LayoutStore()
        {
            // Starting with an empty list lets lookups and adds run on a fresh store without a
            // null check; XmlSerializer also runs this constructor before setting members from the
            // XML.
            Layouts = new List<object>();
        }

        /// <summary>
        /// Finds a layout by its specific Id, searching only this store's own top-level list.
        /// AddLayoutForViewId files specific-id layouts inside a parent's
        /// IdSpecificViewLayoutModels.Layouts, so those are reached through that nested collection,
        /// not through the parent store's top-level list.
        /// </summary>
        public IViewLayoutModel GetSpecificIdLayoutForId(Guid id)
        {
            // OfType skips items that are not specific-id layouts rather than throwing.
            // SingleOrDefault returns null when no Id matches and throws InvalidOperationException
            // when two items share the Id. The final as yields null if the match does not also
            // implement IViewLayoutModel.
            return Layouts.OfType<IAmASpecificIdViewLayoutModel>().SingleOrDefault(i => i.Id == id) as IViewLayoutModel;
        }

        /// <summary>
        /// Returns the single layout whose ViewId equals viewId, or null when none matches.
        /// </summary>
        public IViewLayoutModel GetLayoutForViewId(Guid viewId)
        {
            // Cast converts every item because SingleOrDefault with a predicate scans the whole
            // list. An item that does not implement IViewLayoutModel therefore throws
            // InvalidCastException even if an earlier item matched. Two items with the same ViewId
            // throw InvalidOperationException, so the add method below keeps at most one per view
            // id.
            return Layouts.Cast<IViewLayoutModel>().SingleOrDefault(i => i.ViewId == viewId);
        }

        /// <summary>
        /// Stores a layout and returns true, or returns false and changes nothing when a layout for
        /// viewId already exists and overwriteExisting is false. Plain layouts go into the
        /// top-level list, and specific-id layouts go into the nested list of the parent found by
        /// viewId. The lookup uses the viewId argument; the model's own ViewId is not compared
        /// here. Example: on an empty store, AddLayoutForViewId(A, L) adds L and returns true, and
        /// a second identical call returns false.
        /// </summary>
        public bool AddLayoutForViewId(Guid viewId, IViewLayoutModel viewLayoutModel, bool overwriteExisting = false)
        {
            // Looks up the top-level layout for viewId with the same cast-and-single rules as
            // GetLayoutForViewId. For a plain layout this is the entry to replace, and for a
            // specific-id layout it is the parent.
            var existingViewLayoutModel = Layouts.Cast<IViewLayoutModel>().SingleOrDefault(i => i.ViewId == viewId);
            // A non-null result decides the nested path below; null means the model is stored at
            // the top level.
            var specificIdLayoutModel = viewLayoutModel as IAmASpecificIdViewLayoutModel;
            // Only a parent implementing IHaveIdSpecificViewLayoutModels can hold specific-id
            // children; this is null both when no parent exists and when the parent lacks that
            // interface.
            var haveIdSpecificViewLayoutModels = existingViewLayoutModel as IHaveIdSpecificViewLayoutModels;

            // Runs before the branch on layout kind, so it also covers specific-id layouts.
            // Because the existing entry is then the parent, adding any specific-id layout under
            // an existing parent returns false unless overwriteExisting is true, even when no
            // child with that Id exists yet.
            if (existingViewLayoutModel != null && !overwriteExisting)
            {
                return false;
            }

            // Plain layout path: at this point either nothing exists for viewId or overwriting was
            // allowed.
            if (specificIdLayoutModel == null)
            {
                // Removing first keeps at most one top-level layout per view id, which the
                // SingleOrDefault lookups depend on. Any specific-id children held inside the
                // removed layout go with it.
                if (existingViewLayoutModel != null)
                {
                    Layouts.Remove(existingViewLayoutModel);
                }
                // The new layout is appended at the end, so a replaced layout moves from its old
                // position to the end of the list.
                Layouts.Add(viewLayoutModel);
                return true;
            }

            // Specific-id path: the parent for viewId exists but cannot hold children, so the call
            // fails with an exception rather than returning false.
            if (haveIdSpecificViewLayoutModels == null && existingViewLayoutModel != null)
            {
                throw new Exception("Tried to save SpecificIdViewLayoutModel (IViewLayoutModel against ViewLayoutModel (" + existingViewLayoutModel.GetType().Name + ") where ViewLayoutModel cannot have SpecificIdViewLayoutModels");
            }

            // No parent exists for viewId, so there is nowhere to file the specific-id layout.
            // Together with the check above, this covers every case where
            // haveIdSpecificViewLayoutModels is null, so it is non-null from here on.
            if (haveIdSpecificViewLayoutModels == null && existingViewLayoutModel == null)
            {
                throw new Exception("Tried to save SpecificIdViewLayoutModel (IViewLayoutModel but parent ViewLayoutModel did not exist");
            }

            // Finds an existing child with the same Id inside the parent's nested list. Every item
            // there must be castable to IAmASpecificIdViewLayoutModel, and two children with the
            // same Id make SingleOrDefault throw.
            var existingSpecificIdLayoutModel = haveIdSpecificViewLayoutModels.IdSpecificViewLayoutModels.Layouts
                    .Cast<IAmASpecificIdViewLayoutModel>()
                    .SingleOrDefault(i => i.Id == specificIdLayoutModel.Id);
            // Replacing rather than adding keeps one child per Id. Example: parent P for view A
            // holds child S1 with Id X. AddLayoutForViewId(A, S2 with Id X, true) finds P, skips
            // the false return, removes S1 here and appends S2, leaving the top-level list
            // unchanged.
            if (existingSpecificIdLayoutModel != null)
            {
                haveIdSpecificViewLayoutModels.IdSpecificViewLayoutModels.Layouts.Remove(existingSpecificIdLayoutModel);
            }

            // The child is stored only in the parent's nested list and never in the top-level
            // Layouts, so GetLayoutForViewId on this store does not return it.
            haveIdSpecificViewLayoutModels.IdSpecificViewLayoutModels.Layouts.Add(viewLayoutModel);
            // True is returned whether the child was new or replaced an earlier one with the same
            // Id.
            return true;
        }
    }

}
