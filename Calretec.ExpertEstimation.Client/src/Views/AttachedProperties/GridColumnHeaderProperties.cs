/*
 * Adds an attached Brush property for grid column headers and band headers that, when set, paints
 * the header's layout panel and sets its border opacity. Only headers whose data context is a
 * FrameworkContentElement tagged with a KeyValuePair<Guid, int> that has an even Value are
 * painted, so the shading alternates. If the header is not loaded yet, the painting waits for a
 * one-shot Loaded handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Views.AttachedProperties
{
	class GridColumnHeaderProperties
	{
		public static readonly DependencyProperty BackgroundColorProperty =
			DependencyProperty.RegisterAttached
			(
				"BackgroundColor",
				typeof(Brush),
				typeof(GridColumnHeaderProperties),
				new PropertyMetadata(null, BackgroundColorChanged)

			);

		public static Brush GetBackgroundColor(DependencyObject obj)
		{
			return (Brush) obj.GetValue(BackgroundColorProperty);
		}

		public static void SetBackgroundColor(DependencyObject obj, Brush value)
		{
			obj.SetValue(BackgroundColorProperty, value);
		}

		static void BackgroundColorChanged(DependencyObject dependencyObject,
			DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			// can be either from col header, or band (for banded grids)
			var headerControl = dependencyObject as GridColumnHeader;
			var bandControl = dependencyObject as BandHeaderControl;
			if (headerControl is null && bandControl is null)
				return;

			// allow specifying slightly different transparency for headers vs bands
			FrameworkElement headerElement = headerControl;
			if (headerControl == null)
				headerElement = bandControl;

			var opacity = headerControl == null ? 0.55 : 0.75;

			// The closure captures the new brush and the opacity so the same work can run now or
			// after loading. The parts are found by name in the visual tree.
			Action setBackground = () =>
			{
				// get even column indexes only

				var ctx = headerElement.DataContext as FrameworkContentElement;
				if (ctx is null) return;
				if (!(ctx.Tag is System.Collections.Generic.KeyValuePair<Guid, int>)) return;

				// Example: a tag value of 2 is painted, while 3 is skipped and keeps its default
				// background.
				if (!((System.Collections.Generic.KeyValuePair<Guid, int>)ctx.Tag).Value.IsEven())
					return;

				var border = LayoutHelper.FindElementByName(headerElement, "PART_Border") as Border;
				var panel = LayoutHelper.FindElementByName(headerElement, "PART_LayoutPanel") as ColumnHeaderDockPanel;
				if (border == null || panel == null) return;

				panel.Background = dependencyPropertyChangedEventArgs.NewValue as Brush;
				border.Opacity = opacity;
			};

			if (headerElement.IsLoaded)
			{
				setBackground();
			}
			else
			{
				// The handler removes itself before painting so it runs once. It is declared as
				// null first so the lambda can refer to itself.
				RoutedEventHandler loadedEventHandler = null;
				loadedEventHandler = (sender, args) =>
				{
					headerElement.Loaded -= loadedEventHandler;
					setBackground();
				};

				headerElement.Loaded += loadedEventHandler;
			}
		}
	}
}
