/*
 * Lets the user pick one stored autosave of a cost estimate and restore it. The constructor first
 * publishes a request that carries the lock scope and reads the estimate id back from that
 * request. It then loads that estimate's autosaves from the repository, sorts them by creation
 * date with the newest first, and preselects the first one. Restore publishes the lock scope and
 * the chosen autosave as a restore request and closes with true. Cancel closes with false and
 * publishes nothing.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.RestoreAutosave
{
    /// <summary>
    /// The dialog listing the autosaves of the cost estimate of a lock scope, newest first;
    /// restoring one puts its lines and mode into the estimate being edited.
    /// </summary>
    public class RestoreCostEstimateAutosaveViewModel : PopupViewModel
    {
        /// <summary>
        /// Builds the dialog from a lock scope alone; the other constructor arguments come from
        /// whoever implements the delegate.
        /// </summary>
        public delegate RestoreCostEstimateAutosaveViewModel Factory(Guid lockScope);

        private readonly IClientEventBroker _clientEventBroker;
        private CostEstimateAutosaveModel _selectedAutosave;

        public RestoreCostEstimateAutosaveViewModel(Guid lockScope, IClientEventBroker clientEventBroker,
            ICostEstimateAutosaveRepository autosaveRepository, ISecurityProvider securityProvider)

            : base(clientEventBroker, securityProvider)

        {
            LockScope = lockScope;
            _clientEventBroker = clientEventBroker;
            DisplayName = "Recover Autosave";

            var costEstimateIdRequest = new GetCostEstimateIdClientRequest(lockScope);
            // CostEstimateId is read from the request right after this call, so a handler has to
            // fill it in before PublishClientRequest returns.
            _clientEventBroker.PublishClientRequest(costEstimateIdRequest, true);

            // A null result from the repository and a null autosave list both become an empty
            // array, so the dialog opens with no rows instead of failing.
            var autosaves = autosaveRepository.Get(costEstimateIdRequest.CostEstimateId)?.CostEstimateAutosaves
                            ?? Array.Empty<CostEstimateAutosaveModel>();
            Autosaves = new BindableCollection<CostEstimateAutosaveModel>(autosaves.OrderByDescending(a => a.CreatedDate));
            // This is null when the list is empty, which keeps CanRestore false.
            SelectedAutosave = Autosaves.FirstOrDefault();
        }

        public Guid LockScope { get; }

        public BindableCollection<CostEstimateAutosaveModel> Autosaves { get; }

        /// <summary>
        /// Computed on every read; this class raises no change notification for it.
        /// </summary>
        public bool HasAutosaves => Autosaves.Any();

        public CostEstimateAutosaveModel SelectedAutosave
        {
            get => _selectedAutosave;
            set
            {
                _selectedAutosave = value;
                NotifyOfPropertyChange();
                // CanRestore is derived from the selection, so its change is raised too; the
                // Restore action is then enabled or disabled with the selection.
                NotifyOfPropertyChange(nameof(CanRestore));
            }
        }

        public bool CanRestore => SelectedAutosave != null;

        public void Restore()
        {
            // Restore can be reached with no selection, for example when there were no autosaves;
            // it then does nothing and the dialog stays open.
            if (!CanRestore)
            {
                return;
            }

            _clientEventBroker.PublishClientRequest(new RestoreCostEstimateAutosaveClientRequest(LockScope, SelectedAutosave), true);
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
