/*
 * Draws a single control over an adorned element as a drop hint, placing it just above or just
 * below that element. The child is placed so it stays inside the nearest enclosing
 * ScrollContentPresenter. The side is chosen from the DropPosition passed in. Child must be set
 * before layout runs, since measuring and arranging call it directly.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop;
public class ControlAdorner : Adorner
{
	private readonly DropPosition _currentPosition;
	private Control _child;

	public ControlAdorner(UIElement adornedElement, Control child, DropPosition currentPosition) : base(adornedElement)
	{
		_currentPosition = currentPosition;
		Child = child;
		// Hit testing is off so the hint does not take mouse input meant for the elements under
		// it. Clipping is off so the child can draw outside the adorned element's bounds, where it
		// is always placed.
		IsHitTestVisible = false;
		IsClipEnabled = false;
		ClipToBounds = false;
	}

	protected override int VisualChildrenCount
	{
		get { return 1; }
	}

	protected override Visual GetVisualChild(int index)
	{
		if (index != 0) throw new ArgumentOutOfRangeException();
		return _child;
	}

	public Control Child
	{
		get { return _child; }
		// Removing the old visual before adding the new one keeps exactly one visual child,
		// matching VisualChildrenCount.
		set
		{
			if (_child != null)
			{
				RemoveVisualChild(_child);
			}

			_child = value;

			if (_child != null)
			{
				AddVisualChild(_child);
			}
		}
	}

	protected override Size MeasureOverride(Size constraint)
	{
		_child.Measure(constraint);
		return _child.DesiredSize;
	}

	protected override Size ArrangeOverride(Size finalSize)
	{
		// The child starts at x = 0 and is shifted only vertically, by the offset computed for the
		// drop position.
		_child.Arrange(new Rect(new Point(0, GetRelativeYValueBasedForDropPosition()), finalSize));
		return new Size(_child.ActualWidth, _child.ActualHeight);
	}

	private double GetRelativeYValueBasedForDropPosition()
	{
		Rect adornedElementRect = new(AdornedElement.RenderSize);

		var scrollContentPresenter = UIHelper.FindVisualParent<ScrollContentPresenter>(AdornedElement);
		Point translateYPoint = AdornedElement.TranslatePoint(new Point(0, 0), scrollContentPresenter);

		// A bottom drop puts the child 10 px below the element, unless it would run past the
		// presenter's bottom edge. In that case it goes 10 px above. For example, an element at Y
		// = 300 with height 20 and a 30 px child needs 300 + 20 + 10 + 30 = 360. That exceeds a
		// presenter height of 350, so the offset is -40.
		if (_currentPosition == DropPosition.Bottom)
		{
			if (translateYPoint.Y + adornedElementRect.Height + 10 + _child.DesiredSize.Height >
				scrollContentPresenter.RenderSize.Height)
			{
				return -10 - _child.ActualHeight;
			}
			else
			{
				return adornedElementRect.Height + 10;
			}
		}
		else if (translateYPoint.Y + -10 - _child.ActualHeight < 0)
		{
			return adornedElementRect.Height + 10;
		}
		else
		{
			return -10 - _child.ActualHeight;
		}
	}
}
