/*
 * Projects screen code-behind. It exposes the ProjectItems grid and the TreeList through the grid
 * and tree-list interfaces, and stores a lock scope id given from outside. Expand, collapse and
 * focus calls are handed straight to the TreeList. Clicking an export button opens that button's
 * context menu below it, and folder-collapse messages collapse the named folder nodes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Caliburn.Micro;
using DevExpress.Xpf.Grid.Native;
using IHandle = Caliburn.Micro.IHandle;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ProjectsView : UserControl, IHaveAGrid, IHaveATreeList, IHaveLockScope, IHandle<SetProjectFolderIconAsCollapsedClientMessage>
{
    public ProjectsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Unset until SetLockScope assigns it; the private setter leaves that method as the only way
    /// to change it.
    /// </summary>
    public Guid LockScope { get; private set; }
    public void SetLockScope(Guid lockScope)
    {
        LockScope = lockScope;
    }

    private void Export_OnClick(object sender, RoutedEventArgs e)
    {
        if (sender is not Button button)
        {
            return;
        }

        // A button without a context menu throws instead of returning quietly, unlike a sender
        // that is not a button.
        if (button.ContextMenu is null)
        {
            throw new InvalidOperationException("Export Button has no Context menu.");
        }

        // Anchoring the menu to the button opens it underneath on an ordinary click, not at the
        // mouse position.
        button.ContextMenu.IsEnabled = true;
        button.ContextMenu.PlacementTarget = button;
        button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        button.ContextMenu.IsOpen = true;
    }

    public ZoomableGridControl Grid => ProjectItems;

    public void CollapseRootNode(bool collapseAll)
    {
        TreeList.CollapseRootNode(collapseAll);
    }

    public void ExpandRootNode(bool expandAll)
    {
        TreeList.ExpandRootNode(expandAll);
    }

    public void ExpandNodeFor(object expandModel)
    {
        TreeList.ExpandNodeFor(expandModel);
    }

    public void FocusNode(object model)
    {
        TreeList.FocusNode(model);
    }

    public void Handle(SetProjectFolderIconAsCollapsedClientMessage clientMessage)
    {
        // An empty folder list returns early, so nothing is queued on the dispatcher.
        if (clientMessage.Folders.Length == 0)
        {
            return;
        }

        // Runs on the UI thread at Background priority, after higher-priority work such as
        // rendering, even when the message is handled from another thread.
        this.Dispatcher.InvokeAsync(() =>
        {
            foreach (var folderKey in clientMessage.Folders)
            {
                TreeListNode node = TreeList.GetNodeByKeyValue(folderKey);

                // Keys with no matching tree node are skipped without error.
                if (node is not null)
                {
                    node.IsExpanded = false;
                    node.SetNodeExpanded(false);
                }
            }
        }, System.Windows.Threading.DispatcherPriority.Background);
    }
}
