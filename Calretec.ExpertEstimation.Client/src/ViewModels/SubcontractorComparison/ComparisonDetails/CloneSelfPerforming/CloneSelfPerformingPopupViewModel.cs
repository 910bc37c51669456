/*
 * Two mirror properties drive a pair of choices from a single flag; cloning as a subcontractor is
 * the default. OK turns the flag into a CloneSubcontractorRequest, sends it through the command
 * service and closes with true. Cancel closes with false and sends nothing.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails.CloneSelfPerforming
{
    /// <summary>
    /// Asks how the self-performing subcontractor of a comparison is cloned: as a subcontractor
    /// (its estimated totals become quoted rates) or as another self-performing subcontractor (a
    /// direct copy). OK sends the clone to the server.
    /// </summary>
    public class CloneSelfPerformingPopupViewModel : PopupViewModel
    {
        private readonly ISubcontractorComparisonCommandService _subcontractorComparisonCommandService;
        private readonly Guid _subcontractorComparisonId;
        private readonly Guid _subcontractorId;
        /// <summary>
        /// Starts true, so "as subcontractor" is the initial choice.
        /// </summary>
        private bool _asSubcontractor = true;

        public CloneSelfPerformingPopupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorComparisonCommandService subcontractorComparisonCommandService, Guid subcontractorComparisonId, Guid subcontractorId)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorComparisonCommandService = subcontractorComparisonCommandService;
            _subcontractorComparisonId = subcontractorComparisonId;
            _subcontractorId = subcontractorId;
            DisplayName = "Clone Self-Performing";
        }

        public bool AsSubcontractor
        {
            get => _asSubcontractor;
            set
            {
                // Assigning the current value returns early and raises no notifications.
                if (_asSubcontractor == value)
                {
                    return;
                }

                _asSubcontractor = value;
                NotifyOfPropertyChange(nameof(AsSubcontractor));
                // AsSelfPerforming derives from the same field, so both are notified for every
                // real change.
                NotifyOfPropertyChange(nameof(AsSelfPerforming));
            }
        }

        public bool AsSelfPerforming
        {
            get => !_asSubcontractor;
            // Setting this to false makes AsSubcontractor true, so the two properties always hold
            // opposite values.
            set => AsSubcontractor = !value;
        }

        public void OK()
        {
            // DirectClone is true only for the self-performing choice. If the service call throws,
            // TryClose is never reached and the dialog stays open.
            _subcontractorComparisonCommandService.CloneSubcontractor(new CloneSubcontractorRequest
            {
                SubcontractorComparisonId = _subcontractorComparisonId,
                SubcontractorToCloneId = _subcontractorId,
                DirectClone = AsSelfPerforming
            });
            TryClose(true);
        }

        public void Cancel() => TryClose(false);
    }
}
