/*
 * Ribbon entry that reuses the table-view column chooser command unchanged, placing it at position
 * 1 of the SavePoints filter group, between the filter editor at 0 and grid search at 2 for the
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
    [RibbonGroup(RibbonGroup.Project_SavePoints_Filter, 1)]
    [RibbonOwnerViewId("907EDEAC-11D8-47BB-90C0-649A44B1BA0B")]
    public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
    {
        /// <summary>
        /// Passes all three dependencies to the base class as they are; the class adds no state or
        /// behaviour, so command logic lives in the base.
        /// </summary>
        public OpenColumnChooserAction([NotNull] IClientEventBroker clientEventBroker,
            [NotNull] ISecurityProvider securityProvider,
            [NotNull] IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
