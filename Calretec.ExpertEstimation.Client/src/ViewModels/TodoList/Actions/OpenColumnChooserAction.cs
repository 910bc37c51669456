/*
 * Adds the table-view column chooser to the to-do list view's grid-view ribbon group at position
 * 1, with behaviour from OpenColumnChooserActionTableViewBase. It sets no caption, glyph, key tip
 * or privilege of its own.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions;

[RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
[RibbonGroup(RibbonGroup.View_Home_GridView, 1)]
public class OpenColumnChooserAction : OpenColumnChooserActionTableViewBase
{
    public OpenColumnChooserAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker,
        securityProvider, productEditionProvider)
    {
    }
}
