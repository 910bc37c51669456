/*
 * Exposes the inherited edit behaviour as the first button of the active-mode ribbon group for the
 * to-do list view, with key tip E. It needs EditTodoListPrivilege, and all of its logic lives in
 * EditActionBase.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ToDoList;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions;

[RibbonCaption("Edit")]
[RibbonToolTip("Edit the currently-selected item.")]
[RibbonGlyph("Edit", IconSize.Large)]
[RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
[Privilege(typeof(EditTodoListPrivilege))]
[RibbonKeyTip("E")]
[RibbonGroup(RibbonGroup.View_Home_ActiveMode, 0)]
public class EditAction : EditActionBase
{
    /// <summary>
    /// Unlike the other to-do actions it also takes an IUserSettingsProvider, which it only hands
    /// on to EditActionBase.
    /// </summary>
    public EditAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider) : base(
        clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
    {
    }
}
