/*
 * Ribbon entry that reuses the table-view grid search command unchanged, placing it last, at
 * position 2, in the SavePoints filter group after the filter editor and column chooser of the
 * same owning view.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Shell.Contracts.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints.Actions
{
    [RibbonOwnerViewId("907EDEAC-11D8-47BB-90C0-649A44B1BA0B")]
    [RibbonGroup(RibbonGroup.Project_SavePoints_Filter, 2)]
    public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
    {
        /// <summary>
        /// Forwards the event broker, security provider and edition provider to the base class;
        /// nothing else is added here.
        /// </summary>
        public OpenGridSearchAction([NotNull] IClientEventBroker clientEventBroker,
            [NotNull] ISecurityProvider securityProvider,
            [NotNull] IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
