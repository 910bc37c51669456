/*
 * Opens the list of matrix defines for the matrix currently shown in the matrix detail view. When
 * run, the action asks the event broker for the current matrix's id and name through a matrix info
 * request. It then publishes a view request for the matrix defines view model, passing both values
 * as named parameters. The action follows the same sequence as the cost estimate templates action,
 * differing only in its target view model, privilege and ribbon settings.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Actions
{
    using System;
    using System.Windows.Input;
    using Calretec.ExpertEstimation.Attributes;
    using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;
    using Calretec.ExpertEstimation.Client.ViewModels.MatrixDefines;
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
    using Calretec.ExpertEstimation.Security.Matrices.MatrixDefines;

    /// <summary>
    /// The owner id is the same as on the cost estimate templates action, so both commands belong
    /// to the same ribbon. This one uses key tip "D", Ctrl+D and the matrix defines privilege.
    /// </summary>
    [RibbonOwnerViewId("562B7536-3893-4FD5-A928-225399CD6DB8")]
    [RibbonKeyTip("D")]
    [Shortcut(ModifierKeys.Control, Key.D)]
    [Privilege(typeof(ViewMatrixDefinesPrivilege))]
    [RibbonGlyph("MatrixDefines", IconSize.Size14)]
    [RibbonGroup(RibbonGroup.Size3, 5)]
    [RibbonToolTip("Displays the list of Matrix Defines associated with the selected Matrix.")]
    [RibbonCaption("Matrix Defines")]
    public class ViewMatrixDefinesAction : ReadyAwareDirectActionBase
    {
        /// <summary>
        /// Broker through which the action both reads the matrix info and requests the defines
        /// view.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;

        public ViewMatrixDefinesAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // Get the Matrix info
            MatrixInfoClientRequest matrixInfoRequest = new MatrixInfoClientRequest(LockScope);
            // MatrixName and MatrixId are read from the request right after this call, so the code
            // expects a handler to fill them in while the request is being published.
            _clientEventBroker.PublishClientRequest(matrixInfoRequest);
            string matrixName = matrixInfoRequest.MatrixName;
            Guid matrixId = matrixInfoRequest.MatrixId;

            // Parameter keys are plain strings that the defines view model has to read under the
            // same names.
            ViewRequestParameter[] viewParams = {
                new ViewRequestParameter("matrixId", matrixId),
                new ViewRequestParameter("matrixName", matrixName)
            };

            // The defines view is requested only after the matrix id and name are in hand.
            _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(MatrixDefinesViewModel), viewParams));
        }
    }
}
