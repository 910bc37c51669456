using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ToDoList;

using static System.Windows.Input.Key;
using static System.Windows.Input.ModifierKeys;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions;

[RibbonToolTip("Add a new todo item to the list.")]
[RibbonCaption("Add Item")]
[RibbonGlyph("AddItem", IconSize.Large)]
[RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
[RibbonGroup(RibbonGroup.View_Home_GeneralView, 0)]
[Privilege(typeof(AddTodoItemPrivilege))]
[RibbonKeyTip("A")]
[AppearsOnContextMenu(false)]
[Shortcut(Control | Shift, OemPlus)]
public class AddTodoListItemAction : TodoListItemActionBase
{
    public AddTodoListItemAction(ISecurityProvider securityProvider, IClientEventBroker clientEventBroker, IProductEditionProvider productEditionProvider) : base(securityProvider,
        clientEventBroker,
        productEditionProvider)
    {
    }

    /// <summary>
    /// Returning true marks this action as usable only while the view is in edit mode.
    /// </summary>
    protected override bool OnlyExecutesWhenInEditMode => true;

    public override void OnExecute()
    {
        GetLineItems()
            .Add(new TodoListItemViewModel());
    }
}
