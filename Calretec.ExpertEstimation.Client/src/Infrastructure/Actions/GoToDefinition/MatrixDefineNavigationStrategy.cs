/*
 * Opens the matrix defines screen of the estimate's matrix in three steps. A request in the lock
 * scope gives the matrix id, IMatrixProvider turns that id into the matrix, and the view request
 * carries the matrix's id and name as parameters. Unlike the attribute strategy, this sets no
 * activation context, so the define's name is not passed to the screen.
 */
using System;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition
{
    /// <summary>
    /// A matrix define: the defines screen of the matrix the cost estimate screen's item is
    /// assigned from (nothing opens for an estimate of no matrix item).
    /// </summary>
    public class MatrixDefineNavigationStrategy : IDefineNavigationStrategy<CostEstimateLineViewModel>
    {
        private readonly IClientEventBroker _clientEventBroker;
        /// <summary>
        /// The provider supplies the matrix name, which the matrixName view parameter needs.
        /// </summary>
        private readonly IMatrixProvider _matrixProvider;

        public MatrixDefineNavigationStrategy(IClientEventBroker clientEventBroker, IMatrixProvider matrixProvider)
        {
            _clientEventBroker = clientEventBroker;
            _matrixProvider = matrixProvider;
        }

        public bool CanOpenView => true;

        public DefinedValueType DefineType => DefinedValueType.MatrixDefine;

        public void NavigateTo(ReferencedDefineDataModel dto, CostEstimateLineViewModel[] selectedItems, Guid lockScope)
        {
            var matrixInfo = new GetMatrixInfoClientRequest(lockScope);
            // Both steps must succeed. Because && short-circuits, TryGetMatrix runs only when the
            // request was answered, and an id the provider does not know opens nothing.
            if (_clientEventBroker.PublishClientRequest(matrixInfo, false) && _matrixProvider.TryGetMatrix(matrixInfo.MatrixId, out var matrix))
            {
                // The id and the name both come from the matrix the provider returned.
                _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(MatrixDefinesViewModel),
                    new ViewRequestParameter("matrixId", matrix.Id), new ViewRequestParameter("matrixName", matrix.MatrixName)));
            }
        }
    }
}
