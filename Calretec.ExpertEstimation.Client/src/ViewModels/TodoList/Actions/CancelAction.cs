/*
 * Places the inherited cancel-edit behaviour on the to-do list view's ribbon, in the active-mode
 * group at position 1, just after Edit at position 0, with key tip Q; every bit of its behaviour
 * comes from CancelEditActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions;

[RibbonKeyTip("Q")]
[RibbonGroup(RibbonGroup.View_Home_ActiveMode, 1)]
[RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
[RibbonToolTip("Cancel editing and return the item to its previous state.")]
[RibbonCaption("Cancel")]
[RibbonGlyph("Cancel", IconSize.Large)]
public class CancelAction : CancelEditActionBase
{
    /// <summary>
    /// Only forwards its dependencies; unlike Edit and Add Item it carries no privilege attribute.
    /// </summary>
    public CancelAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker,
        securityProvider,
        productEditionProvider)
    {
    }
}
