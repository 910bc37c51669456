using System.Windows;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
    /// <summary>
    /// Provides an interface that declares a view supports expand collapse depth functionality.
    /// </summary>
    public interface ISupportExpandCollapseToLevel<TItem> : Caliburn.Micro.IHandle<ExpandAllClientMessage>, 
        Caliburn.Micro.IHandle<CollapseAllClientMessage>,
        Caliburn.Micro.IHandle<ExpandCollapseToLevelClientMessage> where TItem : IHaveAncestryDepth
    {
        /// <summary>
        /// Expands the given item from the grid; the routed event args come from the triggering UI
        /// event.
        /// </summary>
        void ExpandItem(TItem targetItem, RoutedEventArgs e);
        /// <summary>
        /// Collapses the given item; items expose their depth so expand and collapse to a level can
        /// work.
        /// </summary>
        void CollapseItem(TItem targetItem, RoutedEventArgs e);
    }
}
