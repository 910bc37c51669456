using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints
{
    /// <summary>
    /// Confirmation dialog shown before the selected save points are removed; the user may ask for
    /// the project (with its save points) to be exported first.
    /// </summary>
    public class RemoveProjectSavePointsViewModel : PopupViewModel
    {
        public delegate RemoveProjectSavePointsViewModel Factory();

        public RemoveProjectSavePointsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            SetDisplayName("Remove Project SavePoints");
            IsReady = true;
        }

        public bool ExportProjectBeforeRemovingSavePoint { get; set; }
    }
}
