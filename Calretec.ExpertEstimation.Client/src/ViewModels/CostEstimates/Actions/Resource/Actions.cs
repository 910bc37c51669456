/*
 * Binds several action base classes to the cost estimate lines view by declaring concrete
 * subclasses that carry only ribbon attributes and a constructor. Each constructor passes its
 * injected services, such as dialog, security, edition, clipboard and event broker providers,
 * straight through to the matching base class. None of these classes adds state or logic, so any
 * behaviour change belongs in the base classes, while placement changes belong in the attributes.
 * All five classes carry the same owner view id string, which ties every one of them to a single
 * view.
 */
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.RestoreAutosave;
using Calretec.ExpertEstimation.Client.ViewModels.InsertMultipleItems;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceSearch;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using System.ComponentModel.Composition;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource {
    /// <summary>
    /// Placed under InsertLineParentAction in the lines insert group with the value 1;
    /// RemoveLinesAction and ResourceSearchAction share this group with 3 and 15.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    [RibbonGroup(RibbonGroup.Action_Homepage_CostEstimateDetail_CostEstimateLines_Insert, 1)]
    public class MultiInsertLinesAction : MultiInsertLinesActionBase {
        /// <summary>
        /// Forwards the modal dialog provider and the factories for the insert operation and the
        /// multiple-items view model, so the base class can build both of them itself.
        /// </summary>
        public MultiInsertLinesAction(
            IModalDialogProvider modalDialogProvider,
            InsertCostEstimateLineOperation.Factory insertOperationFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            InsertMultipleItemsViewModel.Factory insertMultipleItemsViewModelFactory) : base(modalDialogProvider, insertOperationFactory, securityProvider, productEditionProvider, insertMultipleItemsViewModelFactory) {
        }
    }

    /// <summary>
    /// Sits under PasteParentSplitAction with PasteCellAction; the two share the copy-paste group,
    /// taking the values 1 and 2.
    /// </summary>
    [RibbonGroup(RibbonGroup.Action_Homepage_CostEstimateDetail_Edit_CopyPaste, 1)]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    public class PasteAction : PasteActionBase {
        /// <summary>
        /// The clipboard context is typed to cost estimate line view models and the details
        /// clipboard model, which limits pasting to that pair of types.
        /// </summary>
        public PasteAction(
            IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider,
            IClipboardManager clipboardManager)
            : base(
                  clientEventBroker,
                  resourceProvider,
                  clipboardContext,
                  securityProvider,
                  productEditionProvider,
                  clipboardManager) {
        }
    }

    /// <summary>
    /// Uses the same split parent and group as PasteAction but the value 2, so the two paste
    /// entries stay distinct within that group.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonItemParent(typeof(PasteParentSplitAction))]
    [RibbonGroup(RibbonGroup.Action_Homepage_CostEstimateDetail_Edit_CopyPaste, 2)]
    public class PasteCellAction : PasteCellActionBase {
        /// <summary>
        /// The parameters come in a different order from PasteAction, with the clipboard context
        /// first, and they must keep the order of PasteCellActionBase's constructor because the
        /// arguments are passed by position.
        /// </summary>
        public PasteCellAction(IClipboardContext<CostEstimateLineViewModel, CostEstimateDetailsClipboardModel> clipboardContext, IClientEventBroker clientEventBroker, IResourceProvider resourceProvider, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, IClipboardManager clipboardManager) : base(clipboardContext, clientEventBroker, resourceProvider, securityProvider, productEditionProvider, clipboardManager) { }
    }

    /// <summary>
    /// Shares the copy-paste group with the value 10 but names no ribbon parent, unlike the two
    /// paste actions.
    /// </summary>
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.Action_Homepage_CostEstimateDetail_Edit_CopyPaste, 10)]
    public class RecoverAutosaveAction : RecoverAutosaveActionBase {
        /// <summary>
        /// Forwards the factory for the autosave restore view model and the modal provider, so the
        /// base class creates and shows the restore dialog.
        /// </summary>
        public RecoverAutosaveAction(IClientEventBroker clientEventBroker, RestoreCostEstimateAutosaveViewModel.Factory vmFactory, IModalDialogProvider modalProvider, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, vmFactory, modalProvider, securityProvider, productEditionProvider) {
        }
    }

    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.Action_Homepage_CostEstimateDetail_CostEstimateLines_Insert, 3)]
    public class RemoveLinesAction : RemoveLinesActionBase {
        /// <summary>
        /// Takes only the factory for the remove operation plus the security and edition providers,
        /// and needs no dialog or event broker.
        /// </summary>
        public RemoveLinesAction(RemoveCostEstimateLineOperation.Factory removeOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(removeOperationFactory, securityProvider, productEditionProvider) {
        }
    }

    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.Action_Homepage_CostEstimateDetail_CostEstimateLines_Insert, 15)]
    public class ResourceSearchAction : ResourceSearchActionBase {
        /// <summary>
        /// Forwards the lock manager together with the resource search view model factory and the
        /// modal dialog provider; the order must match ResourceSearchActionBase's constructor.
        /// </summary>
        public ResourceSearchAction(
            IClientEventBroker clientEventBroker,
            IModalDialogProvider modalDialogProvider,
            ILockManager lockManager,
            ResourceSearchViewModel.Factory resourceSearchViewModelFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker,
                  modalDialogProvider,
                  lockManager,
                  resourceSearchViewModelFactory,
                  securityProvider,
                  productEditionProvider) {
        }
    }
}
