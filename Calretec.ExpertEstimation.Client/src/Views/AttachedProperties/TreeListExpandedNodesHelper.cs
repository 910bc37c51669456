/*
 * Keeps a view model's IsExpanded flag in step with a DevExpress tree list. Setting the attached
 * SynchIsExpanded property to true on a TreeListView subscribes to its expand and collapse events,
 * and setting it to false unsubscribes. Each event copies the node's current IsExpanded onto its
 * content when that content implements ICanExpand; other content is ignored.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using Calretec.ExpertEstimation.ClientInfrastructure;

namespace Calretec.ExpertEstimation.Client.Views.AttachedProperties
{
    public static class TreeListExpandedNodesHelper
    {
        public static readonly DependencyProperty SynchIsExpandedProperty =
            DependencyProperty.RegisterAttached("SynchIsExpanded",   typeof(bool),
                typeof(TreeListExpandedNodesHelper), new UIPropertyMetadata(false, OnSynchIsExpandedChanged));

        public static bool GetSynchIsExpanded(DependencyObject target)
        {
            return (bool) target.GetValue(SynchIsExpandedProperty);
        }

        public static void SetSynchIsExpanded(DependencyObject target, bool value)
        {
            target.SetValue(SynchIsExpandedProperty, value);
        }

        static void OnSynchIsExpandedChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            OnSynchIsExpandedChanged(o, (bool)e.OldValue, (bool)e.NewValue);
        }

        static void OnSynchIsExpandedChanged(DependencyObject o, bool oldValue, bool newValue)
        {
            // Attaching to anything other than a TreeListView does nothing, so no handlers are
            // added.
            if (!(o is TreeListView view)) return;
            // WPF calls this only when the value changes, so setting true twice does not subscribe
            // twice.
            if (newValue)
            {
                view.NodeExpanded += View_NodeExpanded;
                view.NodeCollapsed += View_NodeCollapsed;
            }
                
            else
            {
                view.NodeExpanded -= View_NodeExpanded;
                view.NodeCollapsed -= View_NodeCollapsed;
            }
        }

        private static void View_NodeCollapsed(object sender, TreeListNodeEventArgs e)
        {
            UpdateIsExpanded(e.Node);
        }

        private static void View_NodeExpanded(object sender, TreeListNodeEventArgs e)
        {
            UpdateIsExpanded(e.Node);
        }

        /// <summary>
        /// The sync runs only from view to model; model changes are not pushed back to the node
        /// here.
        /// </summary>
        private static void UpdateIsExpanded(TreeListNode node)
        {
            if (node.Content is ICanExpand model)
            {
                model.IsExpanded = node.IsExpanded;
            }
        }
    }
}
