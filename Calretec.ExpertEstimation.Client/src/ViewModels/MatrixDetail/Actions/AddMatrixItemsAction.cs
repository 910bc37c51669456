/*
 * Builds the reversible operation that adds a whole grid of matrix items in one request. It
 * fetches matrix detail through the event broker and shows a dialog seeded with the templates.
 * From the dialog it reads the vertical and horizontal start, end and increment, a template option
 * and a template name. These go into one AddBulkMatrixItemsDto, along with the matrix id and the
 * user's estimate mode, and the factory turns that DTO into an operation. Cancelling the dialog
 * returns ReversibleOperationBase.Stop.
 */
using System;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Operations;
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
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Matrices.MatrixItems;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail.Actions
{
    /// <summary>
    /// Same privilege and ribbon pattern as the single-item action, at index 1 with key tip I. No
    /// keyboard shortcut is declared.
    /// </summary>
    [Privilege(typeof(AddMatrixItemsPrivilege))]
    [RibbonGroup(RibbonGroup.Home | RibbonGroup.Configuration, 1)]
    [AppearsOnContextMenu(false)]
    [RibbonCaption("Add Matrix Items")]
    [RibbonOwnerViewId("562B7536-3893-4FD5-A928-225399CD6DB8")]
    [RibbonGlyph("text_list_numbers", IconSize.Small16x16)]
    [RibbonToolTip("Creates a set of Matrix Items based on defined Horizontal and Vertical bounds and Increment.")]
    [RibbonKeyTip("I")]
    public class AddMatrixItemsAction : ReadOnlyAwareReversibleActionBase, IButtonAction, IRibbonAction
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly AddMatrixItemsOperation.Factory _addMatrixItemsOperationFactory;

        public AddMatrixItemsAction(IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            IUserSettingsProvider userSettingsProvider,
            AddMatrixItemsOperation.Factory addMatrixItemOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
            _modalDialogProvider = modalDialogProvider;
            _userSettingsProvider = userSettingsProvider;
            _addMatrixItemsOperationFactory = addMatrixItemOperationFactory;
        }

        public override IReversibleOperation BuildOperation()
        {
            var dataRequest = new MatrixDetailClientRequest(LockScope);
            // MatrixId and Templates are read from this request only after the publish returns.
            _clientEventBroker.PublishClientRequest(dataRequest, true);

            // Unlike the single-item dialog, this one receives only templates, not the existing
            // items.
            var viewModel = new AddMatrixItemsViewModel(_clientEventBroker, dataRequest.Templates, SecurityProvider);

            var dialogResult = _modalDialogProvider.ShowModal(viewModel);
            if (dialogResult != true)
            {
                return ReversibleOperationBase.Stop;
            }

            // Steps are clamped to at least 1, so a bulk request never carries a zero or negative
            // step. For example, 0 or -3 becomes 1, while 5 stays 5.
            var verticalIncrement = Math.Max(viewModel.VerticalIncrement, 1);
            var horizontalIncrement = Math.Max(viewModel.HorizontalIncrement, 1);

            var estimateMode = _userSettingsProvider.GetPermittedCostEstimateMode(ces => ces.Options.CostEstimateOptions.MatrixItemEstimateMode);

            // Start and end values are passed exactly as entered, without reordering or range
            // checks. The matrix id travels inside the DTO rather than as a separate factory
            // argument.
            var addBulkDto = new AddBulkMatrixItemsDto
            {
                MatrixId = dataRequest.MatrixId,
                CostEstimateMode = estimateMode,
                CreateTemplateOption = viewModel.MatrixTemplateOption,
                MatrixTemplateName = viewModel.GetSelectedMatrixName(),
                VerticalStart = viewModel.FromVertical,
                VerticalEnd = viewModel.ToVertical,
                VerticalIncrement = verticalIncrement,
                HorizontalStart = viewModel.FromHorizontal,
                HorizontalEnd = viewModel.ToHorizontal,
                HorizontalIncrement = horizontalIncrement
            };

            // Only the lock scope and the DTO are needed. The estimate mode is already inside the
            // DTO.
            return _addMatrixItemsOperationFactory.Invoke(LockScope, addBulkDto);
        }
    }
}
