/*
 * Builds the reversible operation that adds one matrix item. It asks for the current matrix detail
 * through the event broker and shows a modal dialog seeded with the existing items and templates.
 * The chosen vertical and horizontal location and the template name become an AddMatrixItemDto.
 * That DTO goes to the injected operation factory together with the lock scope, the matrix id and
 * the estimate mode taken from user settings. Cancelling the dialog returns
 * ReversibleOperationBase.Stop instead of an operation.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Matrices.MatrixItems;
using Calretec.ExpertEstimation.WebServices.Matrices;
using static System.Windows.Input.Key;
using static System.Windows.Input.ModifierKeys;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Actions
{
    /// <summary>
    /// The attributes gate the action behind AddMatrixItemPrivilege and place it first (index 0) in
    /// the Home and Configuration ribbon groups of one owner view. They keep it off the context
    /// menu and bind it to Shift+Ctrl+OemPlus.
    /// </summary>
    [Privilege(typeof(AddMatrixItemPrivilege))]
    [RibbonGroup(RibbonGroup.Home | RibbonGroup.Configuration, 0)]
    [AppearsOnContextMenu(false)]
    [RibbonCaption("Add Matrix Item")]
    [RibbonOwnerViewId("562B7536-3893-4FD5-A928-225399CD6DB8")]
    [RibbonGlyph("AddMatrixItem", IconSize.Small16x16)]
    [RibbonToolTip("Creates a new Matrix Item at the bottom of the list of Matrix Items.")]
    [RibbonKeyTip("A")]
    [Shortcut(Shift | Control, OemPlus, false)]
    public class AddMatrixItemAction : ReadOnlyAwareReversibleActionBase, IButtonAction, IRibbonAction
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly AddMatrixItemOperation.Factory _addMatrixItemOperationFactory;

        public AddMatrixItemAction(IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            IUserSettingsProvider userSettingsProvider,
            AddMatrixItemOperation.Factory addMatrixItemOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
            _modalDialogProvider = modalDialogProvider;
            _userSettingsProvider = userSettingsProvider;
            _addMatrixItemOperationFactory = addMatrixItemOperationFactory;
        }

        public override IReversibleOperation BuildOperation()
        {
            // The same request object is read for Items, Templates and MatrixId after publishing,
            // so the publish call has to finish before those properties are used.
            var dataRequest = new MatrixDetailClientRequest(LockScope);
            _clientEventBroker.PublishClientRequest(dataRequest, true);

            // The dialog gets the existing items as well as the templates.
            var viewModel = new AddMatrixItemViewModel(_clientEventBroker, dataRequest.Items, dataRequest.Templates, SecurityProvider);

            var dialogResult = _modalDialogProvider.ShowModal(viewModel);
            // ShowModal returns a nullable bool, so both false and null count as a cancel here.
            if (dialogResult != true)
            {
                return ReversibleOperationBase.Stop;
            }

            var addDto = new AddMatrixItemDto
            {
                Location = new MatrixItemLocation(viewModel.Vertical, viewModel.Horizontal),
                MatrixCostEstimateTemplateName = viewModel.GetSelectedMatrixName()
            };

            // The selector picks the matrix item estimate mode out of the cost estimate options.
            // The provider resolves it to the mode handed to the operation.
            var estimateMode = _userSettingsProvider.GetPermittedCostEstimateMode(ces => ces.Options.CostEstimateOptions.MatrixItemEstimateMode);

            // The same LockScope is used for the data request and the operation, so both work
            // within one scope.
            return _addMatrixItemOperationFactory.Invoke(LockScope, dataRequest.MatrixId, addDto, estimateMode);
        }
    }
}
