using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions
{
    /// <summary>
    /// Puts the layout of the screen in the action's lock scope back to the screen's default:
    /// the screen's view model makes its default layout model, whose grid layout is the one the
    /// screen's grid had when its view was attached; the screen's view (IHaveAGrid) restores its
    /// grid from it, the views of the scope restore their dynamic columns from it, and then are
    /// told the layout was restored. A screen without user settings gets back the grid layout its
    /// view came with.
    /// </summary>
    public abstract class RestoreLayoutActionBase : DirectActionBase
    {
        private readonly IGridLayoutManager _gridLayoutManager;
        private IViewLayoutModel _defaultLayout;
        private IHaveGridViewLayoutModel _defaultGridLayout;

        protected RestoreLayoutActionBase(IClientEventBroker clientEventBroker, IGridLayoutManager gridLayoutManager, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
            _gridLayoutManager = gridLayoutManager;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Once in its screen's scope, the action keeps the screen's default layout with the grid's
        /// layout as the screen's view comes (its own), taken when that view is attached; for a
        /// screen without user settings, that grid layout alone.
        /// </summary>
        public override void SetLockScope(Guid lockScope)
        {
            base.SetLockScope(lockScope);
            var screen = GetViewModel(false);
            if (screen is IHaveUserSettings userSettings and ViewModel viewModel && viewModel.GetViewId() is { } viewId)
            {
                viewModel.ViewAttached += (_, e) =>
                {
                    if (_defaultLayout == null && e.View is IHaveAGrid view && userSettings.CreateDefaultLayoutModel(viewId) is IHaveGridViewLayoutModel defaultLayout)
                    {
                        _defaultLayout = (IViewLayoutModel)_gridLayoutManager.Store(view, defaultLayout);
                    }
                };
            }
            else if (screen != null)
            {
                screen.ViewAttached += (_, e) =>
                {
                    if (_defaultGridLayout == null && e.View is IHaveAGrid view)
                    {
                        _defaultGridLayout = _gridLayoutManager.Store(view, new LabelledGridViewLayoutModel());
                    }
                };
            }
        }

        public override void OnExecute()
        {
            var viewModel = GetViewModel();
            var viewId = viewModel?.GetViewId();
            if (viewModel is IHaveUserSettings userSettings && viewId.HasValue)
            {
                var defaultLayout = _defaultLayout ?? userSettings.CreateDefaultLayoutModel(viewId.Value);
                if (viewModel.GetView() is IHaveAGrid view && defaultLayout is IHaveGridViewLayoutModel gridLayout)
                {
                    _gridLayoutManager.Restore(view, gridLayout);
                }

                ClientEventBroker.PublishClientRequest(new RestoreDynamicColumnsClientRequest(LockScope, defaultLayout, restoreLayout: true), false);
            }
            else if (_defaultGridLayout != null && viewModel?.GetView() is IHaveAGrid view)
            {
                _gridLayoutManager.Restore(view, _defaultGridLayout);
            }

            ClientEventBroker.PublishClientMessage(new LayoutRestoredClientMessage(LockScope));
        }

        /// <summary>
        /// The screen of the action's lock scope (raise: a scope without one throws).
        /// </summary>
        private ViewModel GetViewModel(bool raise = true)
        {
            var viewModelRequest = new GetViewModelClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(viewModelRequest, raise);
            return viewModelRequest.ViewModel;
        }
    }
}
