/*
 * Pairs a framework element with values copied from a DragDropContextBase: drop position,
 * operation, source data, drop target and failure reason. Reassigning the context's properties
 * later does not change this object, and its own setters leave the context untouched.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop;
public class AdornerContext
{
	/// <summary>
	/// The context must be non-null, because all five values are read from it here.
	/// </summary>
	public AdornerContext(FrameworkElement frameworkElement, DragDropContextBase dragDropContext)
	{
		FrameworkElement = frameworkElement;
		DropPosition = dragDropContext.DropPosition;
		DropOperation = dragDropContext.DropOperation;
		SourceData = dragDropContext.SourceData;
		DropTarget = dragDropContext.DropTarget;
		FailReason = dragDropContext.FailReason;
	}

	public DropPosition DropPosition { get; set; }
	public string DropOperation { get; set; }
	public string SourceData { get; set; }
	public string DropTarget { get; set; }
	public string FailReason { get; set; }
	public FrameworkElement FrameworkElement { get; set; }
}
