/*
 * Holds the read-only inputs used while one matrix item's usage tree is built: the item's name and
 * estimated rate, and the name of its matrix as the matrix provider reports it. It also holds the
 * direct and overhead cost schedule items and, for each cost estimate line, how much of each
 * matrix item that line uses. The costly inputs are fetched lazily on first read and then reused
 * for the life of the instance, so seeing fresh data needs a new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.MatrixItem;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixItemUsageTree
{
    /// <summary>
    /// What the node processors read while one matrix item's usage or assignment tree is built:
    /// the item and its matrix, the cost schedule items of the open project, and (asked of the
    /// server once per tree) how much of each matrix item every cost estimate line uses.
    /// </summary>
    public sealed class MatrixItemUsageTreeContext : IMatrixItemUsageTreeContext
    {
        private readonly MatrixItemDataModel _targetMatrixItem;
        private readonly Lazy<ICostScheduleItemDataModel[]> _directCostScheduleItems;
        private readonly Lazy<ICostScheduleItemDataModel[]> _overheadCostScheduleItems;
        /// <summary>
        /// Keyed by cost estimate line id, then by matrix item identifier (matrix name plus item
        /// name). Each value is the amount of that item the line uses.
        /// </summary>
        private readonly Lazy<Dictionary<Guid, Dictionary<MatrixItemIdentifier, decimal>>> _matrixItemUsageByCostEstimateLineId;

        public delegate MatrixItemUsageTreeContext Factory(MatrixItemDataModel targetMatrixItem);

        public MatrixItemUsageTreeContext(MatrixItemDataModel targetMatrixItem,
            IMatrixProvider matrixProvider,
            IDirectCostScheduleProvider directCostScheduleProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            ICostEstimateQueryService costEstimateQueryService)
        {
            // A null item fails at construction rather than on the first property read.
            _targetMatrixItem = targetMatrixItem ?? throw new ArgumentNullException(nameof(targetMatrixItem));
            // Resolved once. If the provider does not know the matrix, the name stays null, and
            // identifiers built from it carry a null matrix name.
            MatrixName = matrixProvider.TryGetMatrix(targetMatrixItem.MatrixId, out var matrix) ? matrix.MatrixName : null;
            // A snapshot taken on first read. Each element must be castable to
            // ICostScheduleItemDataModel, otherwise Cast throws at that moment.
            _directCostScheduleItems = new Lazy<ICostScheduleItemDataModel[]>(() => directCostScheduleProvider.Items.Cast<ICostScheduleItemDataModel>().ToArray());
            _overheadCostScheduleItems = new Lazy<ICostScheduleItemDataModel[]>(() => overheadCostScheduleProvider.Items.Cast<ICostScheduleItemDataModel>().ToArray());
            // The server is asked once, on first read, with an empty request. A null response and
            // a null dictionary both become an empty dictionary, so readers never get null. With
            // the default Lazy mode, an exception from the call is cached and rethrown on later
            // reads.
            _matrixItemUsageByCostEstimateLineId = new Lazy<Dictionary<Guid, Dictionary<MatrixItemIdentifier, decimal>>>(() =>
                costEstimateQueryService.GetAllCostEstimateMatrixItemUsage(new GetAllCostEstimateLineMatrixItemUsageRequest())?.MatrixItemUsageByCostEstimateLineId
                ?? new Dictionary<Guid, Dictionary<MatrixItemIdentifier, decimal>>());
        }

        public string MatrixItemName => _targetMatrixItem.MatrixItemName;

        public string MatrixName { get; }

        public decimal? MatrixItemRate => _targetMatrixItem.EstimatedRate;

        /// <summary>
        /// Builds a new identifier on each call from the current matrix name and item name.
        /// </summary>
        public MatrixItemIdentifier GetMatrixItemIdentifier() => new MatrixItemIdentifier(MatrixName, MatrixItemName);

        public ICostScheduleItemDataModel[] DirectCostScheduleItems => _directCostScheduleItems.Value;

        public ICostScheduleItemDataModel[] OverheadCostScheduleItems => _overheadCostScheduleItems.Value;

        public Dictionary<Guid, Dictionary<MatrixItemIdentifier, decimal>> MatrixItemUsageByCostEstimateLineId => _matrixItemUsageByCostEstimateLineId.Value;
    }
}
