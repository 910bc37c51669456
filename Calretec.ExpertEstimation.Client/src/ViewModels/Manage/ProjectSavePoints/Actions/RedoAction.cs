/*
 * Ribbon entry that reuses the shared redo command unchanged, placing it at position 1 of the
 * SavePoints tools group, right after the undo entry at position 0 for the same owning view.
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
    [RibbonGroup(RibbonGroup.Project_SavePoints_Tools, 1)]
    public class RedoAction : RedoActionBase
    {
        /// <summary>
        /// Forwards its three dependencies to the base class; the class has no members of its own.
        /// </summary>
        public RedoAction([NotNull] IClientEventBroker clientEventBroker,
            [NotNull] ISecurityProvider securityProvider,
            [NotNull] IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
