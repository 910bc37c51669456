using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Base for operations that add new blank lines to the cost estimate.
    /// </summary>
    public abstract class CreateCostEstimateLineOperation : CostEstimateReversibleOperation
    {
        private readonly CostEstimateLineDataModel.Factory _lineDataModelFactory;
        private readonly CostEstimateLineViewModel.Factory _lineViewModelFactory;

        protected CreateCostEstimateLineOperation(IClientEventBroker clientEventBroker, Guid lockScope,
            IResourceProvider resourceProvider,
            CostEstimateLineDataModel.Factory lineDataModelFactory,
            CostEstimateLineViewModel.Factory lineViewModelFactory) : base(clientEventBroker, lockScope)
        {
            ResourceProvider = resourceProvider;
            _lineDataModelFactory = lineDataModelFactory;
            _lineViewModelFactory = lineViewModelFactory;
        }

        protected IResourceProvider ResourceProvider { get; }

        /// <summary>
        /// A new line with a fresh id in the estimate's current mode. It shares the matrix flag and
        /// duration of the estimate's existing lines.
        /// </summary>
        protected CostEstimateLineViewModel CreateNewLine(int lineNumber, bool isEditing)
        {
            var request = GetLinesRequest();
            var sibling = request.Items?.FirstOrDefault();

            var line = _lineViewModelFactory(
                LockScope,
                _lineDataModelFactory(new CostEstimateLineDto { Id = Guid.NewGuid(), LineNumber = lineNumber }),
                request.Mode,
                true,
                sibling?.HasMatrixItem ?? false,
                sibling?.ScheduleItemDuration);
            line.IsEditing = isEditing;
            return line;
        }
    }
}
