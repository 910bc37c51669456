#region using...

using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.MatrixItem {
    /// <summary>
    ///     ViewModel that represents the Edit action.
    /// </summary>
    [RibbonOwnerViewId("B1DAC2C4-D275-4360-B4E6-DD9993296D9D")]
    [RibbonGroup(RibbonGroup.ManagedDefinesMatrixItemHomeGroup, 0)]
    public class EditAction : ManagedDefinesEditActionBase {
        #region Constructors...

        /// <summary>
        ///     Initializes a new instance of the <see cref="EditAction" /> class.
        /// </summary>
        /// <param name="clientEventBroker"></param>
        /// <param name="securityProvider"></param>
        /// <param name="userSettingsProvider"></param>
        /// <param name="productEditionProvider"></param>
        public EditAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider)
            : base(
                clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider) {
        }

        #endregion
    }
}
