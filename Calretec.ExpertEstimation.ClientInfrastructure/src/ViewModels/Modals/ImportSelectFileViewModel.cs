/*
 * Abstract popup base for import file selection that adds no members. Its protected internal
 * constructor passes the security provider and event broker to PopupViewModel in swapped order.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
    public abstract class ImportSelectFileViewModel : PopupViewModel
    {
        #region Constructors
        protected internal ImportSelectFileViewModel(ISecurityProvider securityProvider,
            IClientEventBroker clientEventBroker) : base(clientEventBroker, securityProvider)
        {
        }
        #endregion Constructors
    }
}
