/*
 * Opens the definition of a define that the selected lines' formulas refer to. Selected lines come
 * from selection messages of the same lock scope. The defines are gathered from those lines and
 * reduced to kinds that a registered navigation strategy can open. One define opens directly;
 * several are offered in a modal chooser first. The first strategy matching the chosen define's
 * scope then performs the navigation with the selected lines and scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions.GoToDefinition;
using Calretec.ExpertEstimation.Client.ViewModels.GoToDefinition;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Opens where a define used by the selected lines' formulas is defined (global, managed,
    /// question or take-off define), through the navigation strategy for its kind.
    /// </summary>
    public abstract class GoToDefinitionActionBase : ReadyAwareDirectActionBase,
        IHandle<SelectionChangedClientMessage<CostEstimateLineViewModel>>
    {
        private readonly IModalDialogProvider _modalDialogProvider;
        private readonly IDefineNavigationStrategy<CostEstimateLineViewModel>[] _navigationStrategies;
        private readonly GoToDefinitionViewModel.Factory _goToDefinitionViewModelFactory;
        private CostEstimateLineViewModel[] _selectedLines = Array.Empty<CostEstimateLineViewModel>();

        protected GoToDefinitionActionBase(ISecurityProvider securityProvider, IModalDialogProvider modalDialogProvider,
            IEnumerable<IDefineNavigationStrategy<CostEstimateLineViewModel>> navigationStrategies,
            IProductEditionProvider productEditionProvider,
            GoToDefinitionViewModel.Factory goToDefinitionViewModelFactory) : base(securityProvider, productEditionProvider)
        {
            _modalDialogProvider = modalDialogProvider;
            // A null strategy sequence becomes an empty array, so the queries below can run
            // without null checks. In that case the action never finds a define.
            _navigationStrategies = (navigationStrategies ?? Enumerable.Empty<IDefineNavigationStrategy<CostEstimateLineViewModel>>()).ToArray();
            _goToDefinitionViewModelFactory = goToDefinitionViewModelFactory;
        }

        /// <summary>
        /// Recomputed on every read. It gathers every define referenced by the selected lines and
        /// drops nulls and defines whose scope no strategy can open. Duplicates by scope and name
        /// are collapsed, keeping the first seen, and each define is wrapped in a new data model.
        /// Example: two lines both using global define X give one entry.
        /// </summary>
        private ReferencedDefineDataModel[] ReferencedDefines => _selectedLines
            .SelectMany(l => l.ReferencedDefines.Values)
            .Where(d => d != null && _navigationStrategies.Any(s => s.DefineType == d.Scope && s.CanOpenView))
            .GroupBy(d => new { d.Scope, d.Name })
            .Select(g => g.First())
            .Select(d => new ReferencedDefineDataModel(new ReferencedDefineDto(d.Scope, d.Name, d.Description, d.Reference, d.Value)))
            .ToArray();

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                if (ReferencedDefines.Length == 0)
                {
                    yield return "The selected lines refer to no define.";
                }
            }
        }

        public void Handle(SelectionChangedClientMessage<CostEstimateLineViewModel> message)
        {
            // Only selection changes from this action's own scope update the lines.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            _selectedLines = message.SelectedItems.Where(l => l != null).ToArray();
            NotifyCanExecuteChanged();
        }

        public override void OnExecute()
        {
            // Read once, because the property rebuilds the list on every access.
            var defines = ReferencedDefines;
            if (defines.Length == 0)
            {
                return;
            }

            // With exactly one define the chooser dialog is skipped.
            var define = defines.Length == 1 ? defines[0] : null;
            if (define == null)
            {
                var dialog = _goToDefinitionViewModelFactory(defines);
                // Anything but true from ShowModal, such as a cancelled or closed dialog, ends the
                // action.
                if (_modalDialogProvider.ShowModal(dialog) != true)
                {
                    return;
                }

                define = dialog.SelectedDefine;
            }

            // A null define, for example when the dialog returns no selection, gives no strategy,
            // and nothing opens.
            var strategy = define == null ? null : _navigationStrategies.FirstOrDefault(s => s.DefineType == define.Scope && s.CanOpenView);
            strategy?.NavigateTo(define, _selectedLines, LockScope);
        }
    }
}
