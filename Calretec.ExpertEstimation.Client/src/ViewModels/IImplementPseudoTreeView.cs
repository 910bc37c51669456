/*
 * Expands or collapses an item of a tree-like view in response to a routed event.
 */
using System.Windows;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IImplementPseudoTreeView<in TItem>
{
  void ExpandItem(TItem targetItem, RoutedEventArgs e);
  void CollapseItem(TItem targetItem, RoutedEventArgs e);
}
