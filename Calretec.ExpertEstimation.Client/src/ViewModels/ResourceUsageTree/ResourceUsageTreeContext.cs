/*
 * Puts the providers of one open project behind a single object made per target resource through
 * Factory. The bulk lists and dictionaries sit in Lazy fields, so each provider call behind them
 * runs once per context and only if something reads that property. The estimate, summary, template
 * and schedule-item lookups instead go to their provider on every call.
 * TryGetMatrixItemCalculationResult chains two of the cached dictionaries, and the matrix item
 * index is built by walking every matrix's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceUsageTree
{
    /// <summary>
    /// What the node processors read while one resource's usage or assignment tree is built: the
    /// resource and its rate, the cost schedule items, resources, matrices (with their results and
    /// templates) and comparisons of the open project, and the cost estimates behind them (from the
    /// client's cost estimate cache). Lists and lookups are taken once per tree, on first use.
    /// </summary>
    public sealed class ResourceUsageTreeContext : IResourceUsageTreeContext
    {
        /// <summary>
        /// Never null once constructed; only its Id and CalculatedRate are read.
        /// </summary>
        private readonly ResourceModel _targetResource;
        private readonly IMatrixProvider _matrixProvider;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly ICostEstimateProvider _costEstimateProvider;
        /// <summary>
        /// The two item arrays and the matrix dictionary are new collections made on first read, so
        /// later changes in the providers do not show through them for the life of this context.
        /// </summary>
        private readonly Lazy<ICostScheduleItemDataModel[]> _directCostScheduleItems;
        private readonly Lazy<ICostScheduleItemDataModel[]> _overheadCostScheduleItems;
        private readonly Lazy<IDictionary<Guid, IMatrix>> _matrixById;
        private readonly Lazy<IDictionary<string, IMatrixCalculationResult>> _allMatrixResults;
        private readonly Lazy<IDictionary<MatrixItemIdentifier, IMatrixItem>> _allMatrixItems;
        private readonly Lazy<QuotationComparisonDataModel[]> _quotationComparisons;
        private readonly Lazy<IDictionary<Guid, ResourceModel>> _resourcesById;
        private readonly Lazy<IDictionary<string, ResourceModel>> _resourcesByName;

        /// <summary>
        /// Lets a caller create a context from the target resource alone; the other constructor
        /// arguments come from whatever resolves this delegate.
        /// </summary>
        public delegate ResourceUsageTreeContext Factory(ResourceModel targetResource);

        public ResourceUsageTreeContext(ResourceModel targetResource,
            IResourceProvider resourceProvider,
            IMatrixProvider matrixProvider,
            IDirectCostScheduleProvider directCostScheduleProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            IQuotationComparisonProvider quotationComparisonProvider,
            ICostEstimateProvider costEstimateProvider)
        {
            // A null target throws here, so TargetResourceId and TargetResourceRate can read it
            // without checks; the providers are not checked.
            _targetResource = targetResource ?? throw new ArgumentNullException(nameof(targetResource));
            _matrixProvider = matrixProvider;
            _directCostScheduleProvider = directCostScheduleProvider;
            _costEstimateProvider = costEstimateProvider;
            // Casting to ICostScheduleItemDataModel gives direct and overhead items the same array
            // type; the Items enumeration is only walked when DirectCostScheduleItems is first
            // read.
            _directCostScheduleItems = new Lazy<ICostScheduleItemDataModel[]>(() => directCostScheduleProvider.Items.Cast<ICostScheduleItemDataModel>().ToArray());
            _overheadCostScheduleItems = new Lazy<ICostScheduleItemDataModel[]>(() => overheadCostScheduleProvider.Items.Cast<ICostScheduleItemDataModel>().ToArray());
            // Two matrices with the same Id would make ToDictionary throw at the first read of
            // MatrixById, not in the constructor.
            _matrixById = new Lazy<IDictionary<Guid, IMatrix>>(() => matrixProvider.GetAllMatrices().ToDictionary(m => m.Id, m => (IMatrix)m));
            _allMatrixResults = new Lazy<IDictionary<string, IMatrixCalculationResult>>(() => matrixProvider.GetMatrixResults());
            // Built by CreateMatrixItemsByIdentifier on the first read of AllMatrixItems.
            _allMatrixItems = new Lazy<IDictionary<MatrixItemIdentifier, IMatrixItem>>(CreateMatrixItemsByIdentifier);
            _quotationComparisons = new Lazy<QuotationComparisonDataModel[]>(() => quotationComparisonProvider.GetAllComparisons());
            // The provider methods are passed as method groups and run on the first read of
            // ResourcesById or ResourcesByName.
            _resourcesById = new Lazy<IDictionary<Guid, ResourceModel>>(resourceProvider.GetLocalResourcesById);
            _resourcesByName = new Lazy<IDictionary<string, ResourceModel>>(resourceProvider.GetLocalResourcesByName);
        }

        public Guid TargetResourceId => _targetResource.Id;

        /// <summary>
        /// Read from the model on each access, not cached like the lists.
        /// </summary>
        public decimal TargetResourceRate => _targetResource.CalculatedRate;

        public ICostScheduleItemDataModel[] DirectCostScheduleItems => _directCostScheduleItems.Value;

        public ICostScheduleItemDataModel[] OverheadCostScheduleItems => _overheadCostScheduleItems.Value;

        public IDictionary<Guid, IMatrix> MatrixById => _matrixById.Value;

        public IDictionary<string, IMatrixCalculationResult> AllMatrixResults => _allMatrixResults.Value;

        public IDictionary<MatrixItemIdentifier, IMatrixItem> AllMatrixItems => _allMatrixItems.Value;

        /// <summary>
        /// Asks the provider on each call rather than using MatrixById, and gives an empty
        /// sequence, not null, for an unknown id.
        /// </summary>
        public IEnumerable<ICostEstimateTemplate> GetMatrixCostEstimateTemplates(Guid matrixId)
        {
            return _matrixProvider.TryGetMatrix(matrixId, out var matrix)
                ? matrix.MatrixCostEstimateTemplates
                : Enumerable.Empty<ICostEstimateTemplate>();
        }

        public IEnumerable<QuotationComparisonDataModel> QuotationComparisons => _quotationComparisons.Value;

        /// <summary>
        /// This and the following estimate and summary getters pass their ids straight to the cost
        /// estimate provider and keep nothing here.
        /// </summary>
        public ICostEstimateDataModel GetQuotationCostEstimate(Guid comparisonId, Guid quoterId)
            => _costEstimateProvider.GetQuotationCostEstimate(comparisonId, quoterId);

        public CostEstimateSummaryModel GetQuotationCostEstimateSummary(Guid comparisonId, Guid quoterId)
            => _costEstimateProvider.GetQuotationCostEstimateSummary(comparisonId, quoterId);

        public ICostEstimateDataModel GetSubcontractorCostEstimate(Guid subcontractorComparisonId, Guid subcontractorId)
            => _costEstimateProvider.GetSubcontractorComparisonCostEstimate(subcontractorComparisonId, subcontractorId);

        public CostEstimateSummaryModel GetSubcontractorCostEstimateSummary(Guid subcontractorComparisonId, Guid subcontractorId)
            => _costEstimateProvider.GetSubcontractorCostEstimateSummary(subcontractorComparisonId, subcontractorId);

        public ICostEstimateDataModel GetSubcontractorItemCostEstimate(Guid subcontractorComparisonId, Guid subcontractorId, Guid scheduleItemId)
            => _costEstimateProvider.GetSubcontractorItemCostEstimate(subcontractorComparisonId, subcontractorId, scheduleItemId);

        public CostEstimateSummaryModel GetSubcontractorItemCostEstimateSummary(Guid subcontractorComparisonId, Guid subcontractorId, Guid scheduleItemId)
            => _costEstimateProvider.GetSubcontractorItemCostEstimateSummary(subcontractorComparisonId, subcontractorId, scheduleItemId);

        /// <summary>
        /// Subcontractor comparisons are made of direct cost schedule items; null when the item is
        /// not on the direct cost schedule.
        /// </summary>
        public ICostScheduleItemDataModel GetSubcontractorComparisonScheduleItem(Guid itemCostScheduleItemId)
        {
            // Looks in the provider's live ItemsById, not in the DirectCostScheduleItems array
            // taken on first use.
            return _directCostScheduleProvider.ItemsById.TryGetValue(itemCostScheduleItemId, out var item) ? item : null;
        }

        public ICostEstimateDataModel GetDirectCostEstimateDataModel(Guid itemModelId)
            => _costEstimateProvider.GetDirectCostEstimateDataModel(itemModelId);

        public ICostEstimateDataModel GetOverheadCostEstimateDataModel(Guid itemModelId)
            => _costEstimateProvider.GetOverheadCostEstimateDataModel(itemModelId);

        public ICostEstimateDataModel GetGroupResourceCostEstimate(Guid id)
            => _costEstimateProvider.GetGroupResourceCostEstimateDataModel(id);

        public ICostEstimateDataModel GetMatrixCostEstimateTemplate(Guid matrixId, Guid matrixTemplateId)
            => _costEstimateProvider.GetMatrixTemplateCostEstimate(matrixId, matrixTemplateId);

        public IDictionary<Guid, ResourceModel> ResourcesById => _resourcesById.Value;

        public IDictionary<string, ResourceModel> ResourcesByName => _resourcesByName.Value;

        /// <summary>
        /// Matrix results are keyed by matrix name: the matrix is found by id, its results by its
        /// name, and the item's result by the item name.
        /// </summary>
        public bool TryGetMatrixItemCalculationResult(string matrixItemName, Guid matrixId, out IMatrixItemCalculationResult itemResult)
        {
            itemResult = null;
            // Example: a matrixId whose matrix is named "Walls" leads to
            // AllMatrixResults["Walls"], whose Results are then searched for the item name. An
            // unknown id, a null name or no results under that name each give false with
            // itemResult null.
            if (!MatrixById.TryGetValue(matrixId, out var matrix)
                || matrix.MatrixName == null
                || !AllMatrixResults.TryGetValue(matrix.MatrixName, out var matrixResult))
            {
                return false;
            }

            // Null Results also gives false; names are compared with ordinal, case-sensitive
            // equality, and if several results share the name the first one wins.
            itemResult = matrixResult.Results?.FirstOrDefault(r => r.MatrixItemName == matrixItemName);
            return itemResult != null;
        }

        public MatrixCostEstimateTemplateUsagesDto GetMatrixCostEstimateTemplateUsages(Guid templateMatrixId, Guid templateId)
            => _matrixProvider.GetMatrixCostEstimateTemplateUsages(templateMatrixId, templateId);

        /// <summary>
        /// Keys are (matrix name, item name) pairs; an item whose pair repeats overwrites the
        /// earlier one, so the last one enumerated wins, where the id dictionary would throw
        /// instead.
        /// </summary>
        private IDictionary<MatrixItemIdentifier, IMatrixItem> CreateMatrixItemsByIdentifier()
        {
            var matrixItems = new Dictionary<MatrixItemIdentifier, IMatrixItem>();
            // Calls GetAllMatrices again instead of reusing MatrixById, so this index and the id
            // dictionary each take their own read of the provider.
            foreach (var matrix in _matrixProvider.GetAllMatrices())
            {
                foreach (var matrixItem in matrix.MatrixItems)
                {
                    matrixItems[new MatrixItemIdentifier(matrix.MatrixName, matrixItem.MatrixItemName)] = matrixItem;
                }
            }

            return matrixItems;
        }
    }
}
