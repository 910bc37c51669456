using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Dialog that replaces the given resources everywhere they are used by one other resource of
    /// the project, picked in the lookup (the top grid shows it, the bottom grid the resources it
    /// replaces). Substitute sends the substitution to the server and closes when it is accepted;
    /// otherwise the server's reasons are listed.
    /// </summary>
    public class SubstituteResourceViewModel : PopupViewModel
    {
        public delegate SubstituteResourceViewModel Factory(Guid[] resourceIdsToSubstitute);

        private readonly IResourceCommandService _resourceCommandService;
        private Guid? _selectedResourceId;

        public SubstituteResourceViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceProvider resourceProvider, IResourceCommandService resourceCommandService, Guid[] resourceIdsToSubstitute)
            : base(clientEventBroker, securityProvider)
        {
            _resourceCommandService = resourceCommandService;
            var substituted = new System.Collections.Generic.HashSet<Guid>(resourceIdsToSubstitute ?? Array.Empty<Guid>());
            var resources = resourceProvider.GetLocalResources();

            Resources.AddRange(resources.Where(r => substituted.Contains(r.Id)).Select(r => new ResourceItemViewModel(r)));
            AvailableResources.AddRange(resources.Where(r => !substituted.Contains(r.Id)).OrderBy(r => r.Name).Select(r => new ResourceItemViewModel(r)));

            SetDisplayName("Substitute Resource");
            IsReady = true;
        }

        /// <summary>
        /// The resources that are replaced.
        /// </summary>
        public BindableCollection<ResourceItemViewModel> Resources { get; } = new BindableCollection<ResourceItemViewModel>();

        /// <summary>
        /// The resources the lookup offers as the replacement.
        /// </summary>
        public BindableCollection<ResourceItemViewModel> AvailableResources { get; } = new BindableCollection<ResourceItemViewModel>();

        /// <summary>
        /// The chosen replacement (one row at most).
        /// </summary>
        public BindableCollection<ResourceItemViewModel> Replacement { get; } = new BindableCollection<ResourceItemViewModel>();

        public BindableCollection<string> Errors { get; } = new BindableCollection<string>();

        public Guid? SelectedResourceId
        {
            get => _selectedResourceId;
            set
            {
                _selectedResourceId = value;
                Replacement.Clear();
                Errors.Clear();
                var resource = AvailableResources.FirstOrDefault(r => r.Id == value);
                if (resource != null)
                {
                    Replacement.Add(resource);
                }

                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(CanSubstitute));
            }
        }

        public bool CanSubstitute => Replacement.Count == 1 && Resources.Count > 0;

        public void Substitute()
        {
            Errors.Clear();
            if (!CanSubstitute)
            {
                Errors.Add("Select the resource that replaces the selected resources.");
                return;
            }

            var response = _resourceCommandService.SubstituteResource(new SubstituteResourceRequest
            {
                ResourceIdsToSubstitute = Resources.Select(r => r.Id).ToList(),
                ResourceToSubstitute = Replacement[0].Id
            });

            if (!response.Success)
            {
                Errors.AddRange(response.ErrorMessages.Select(m => m.ErrorMessage));
                return;
            }

            TryClose(true);
        }

        public void Cancel() => TryClose(false);
    }
}
