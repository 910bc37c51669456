#region using...

using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.GroupResource {
    /// <summary>
    ///     ViewModel that represents the View Spreadsheet action.
    /// </summary>
    [RibbonGroup(RibbonGroup.ManagedDefinesGroupResourceRatesGroupLinked, 0)]
    [RibbonOwnerViewId("92E361BA-6800-45FD-803F-CD7565CE56A4")]
    public class ViewSpreadsheetsAction : ViewSpreadsheetsActionBase {
        #region Constructors...

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSpreadsheetsAction" /> class.
        /// </summary>
        /// <param name="clientEventBroker"></param>
        /// <param name="securityProvider"></param>
        /// <param name="productEditionProvider"></param>
        public ViewSpreadsheetsAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider) {
        }

        #endregion
    }
}
