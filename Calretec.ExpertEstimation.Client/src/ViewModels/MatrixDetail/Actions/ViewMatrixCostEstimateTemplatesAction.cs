/*
 * Opens the list of cost estimate templates for the matrix currently shown in the matrix detail
 * view. When run, the action first asks the event broker for the current matrix's id and name. It
 * then publishes a view request for the cost estimate templates view model, carrying both values
 * as named parameters. The broker passed to the constructor is the only state the action keeps.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Actions
{
    using System;
    using System.Windows.Input;
    using Calretec.ExpertEstimation.Attributes;
    using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;
    using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
    using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
    using Calretec.ExpertEstimation.ClientInfrastructure.Content;
    using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
    using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
    using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
    using Calretec.ExpertEstimation.Security;
    using Calretec.ExpertEstimation.Security.Matrices.CostEstimateTemplates;

    /// <summary>
    /// These attributes register the command on the ribbon of the view with this owner id, with key
    /// tip "T", the Ctrl+T shortcut and the cost estimate templates view privilege.
    /// </summary>
    [RibbonOwnerViewId("562B7536-3893-4FD5-A928-225399CD6DB8")]
    [RibbonKeyTip("T")]
    [Shortcut(ModifierKeys.Control, Key.T)]
    [Privilege(typeof(ViewCostEstimateTemplatesPrivilege))]
    [RibbonGlyph("CostEstimateTemplates", IconSize.Size14)]
    [RibbonGroup(RibbonGroup.Size3, 7)]
    [RibbonToolTip("Displays the list of Matrix Cost Estimate Templates associated with the selected Matrix.")]
    [RibbonCaption("Cost Estimate Templates")]
    public class ViewMatrixCostEstimateTemplatesAction : ReadyAwareDirectActionBase
    {
        /// <summary>
        /// Broker used for both requests in OnExecute: first to read the matrix info, then to open
        /// the templates view.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;

        public ViewMatrixCostEstimateTemplatesAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider
            , IProductEditionProvider productEditionProvider) 
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // Get the Matrix info
            MatrixInfoClientRequest matrixInfoRequest = new MatrixInfoClientRequest(LockScope);
            // The id and name are read right after publishing, so the code relies on a handler
            // filling in the request during this call. Reading them before publishing would return
            // whatever the request holds when first constructed.
            _clientEventBroker.PublishClientRequest(matrixInfoRequest);
            string matrixName = matrixInfoRequest.MatrixName;
            Guid matrixId = matrixInfoRequest.MatrixId;

            // The "matrixId" and "matrixName" keys are passed as plain strings, so they have to
            // match the names the target view model looks for.
            ViewRequestParameter[] viewParams = {
                new ViewRequestParameter("matrixId", matrixId),
                new ViewRequestParameter("matrixName", matrixName)
            };

            // Publishing the view request is the last step, once both parameters have been
            // collected from the matrix info request.
            _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(MatrixCostEstimateTemplatesViewModel), viewParams));
        }
    }
}
