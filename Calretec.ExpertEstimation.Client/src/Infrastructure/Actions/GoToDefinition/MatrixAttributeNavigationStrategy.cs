/*
 * Opens the matrix attributes screen on the referenced attribute. NavigateTo first asks, in the
 * lock scope, which matrix the estimate's item comes from. Only if that request succeeds does it
 * publish a view request, with the matrix id as a parameter and the attribute's name as the
 * activation context.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixAttributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition
{
    /// <summary>
    /// A matrix attribute: the attributes screen of the matrix the cost estimate screen's item is
    /// assigned from, on the attribute (nothing opens for an estimate of no matrix item).
    /// </summary>
    public class MatrixAttributeNavigationStrategy : IDefineNavigationStrategy<CostEstimateLineViewModel>
    {
        private readonly IClientEventBroker _clientEventBroker;

        public MatrixAttributeNavigationStrategy(IClientEventBroker clientEventBroker)
        {
            _clientEventBroker = clientEventBroker;
        }

        public bool CanOpenView => true;

        public DefinedValueType DefineType => DefinedValueType.MatrixAttribute;

        public void NavigateTo(ReferencedDefineDataModel dto, CostEstimateLineViewModel[] selectedItems, Guid lockScope)
        {
            // This request is filled in by whoever answers it. Its MatrixId is read only after the
            // publish reports success.
            var matrixInfo = new GetMatrixInfoClientRequest(lockScope);
            // If this returns false, for example for an estimate with no matrix item, nothing is
            // opened.
            if (_clientEventBroker.PublishClientRequest(matrixInfo, false))
            {
                // The matrixId parameter chooses which matrix's attributes are shown. The
                // DefineActivationContext carries the attribute's name, so the screen can find
                // that attribute by name.
                _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(MatrixAttributesViewModel), new ViewRequestParameter("matrixId", matrixInfo.MatrixId))
                {
                    ActivationContext = new DefineActivationContext(dto.Name)
                });
            }
        }
    }
}
