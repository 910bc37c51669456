/*
 * Paints a content control's background with an image named by a string dependency property,
 * rebuilding the brush each time that property changes. A blank path clears the background; any
 * other path is turned into a tiled image brush.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Calretec.ProductSelector.UI.Controls
{
	/// <summary>
	/// A content panel painted with the image at BackgroundImagePath (a pack URI), tiled from its top
	/// left corner.
	/// </summary>
	public class PanelWithBackgroundControl : ContentControl
	{
		public static readonly DependencyProperty BackgroundImagePathProperty =
			DependencyProperty.Register(nameof(BackgroundImagePath), typeof(string), typeof(PanelWithBackgroundControl),
				new PropertyMetadata(null, OnBackgroundImagePathChanged));

		public string BackgroundImagePath
		{
			get => (string)GetValue(BackgroundImagePathProperty);
			set => SetValue(BackgroundImagePathProperty, value);
		}

		private static void OnBackgroundImagePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var panel = (PanelWithBackgroundControl)d;
			var path = e.NewValue as string;
			if (string.IsNullOrWhiteSpace(path))
			{
				// ClearValue rather than setting null lets a style or default Background take
				// effect again.
				panel.ClearValue(BackgroundProperty);
				return;
			}

			// RelativeOrAbsolute accepts both pack URIs and relative paths; a malformed string
			// throws UriFormatException here.
			var image = new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
			// Stretch None with an absolute viewport sized to the image's pixels repeats the image
			// at its own size, so a 64x64 image tiles every 64 units from the top left.
			panel.Background = new ImageBrush(image)
			{
				TileMode = TileMode.Tile,
				Stretch = Stretch.None,
				AlignmentX = AlignmentX.Left,
				AlignmentY = AlignmentY.Top,
				ViewportUnits = BrushMappingMode.Absolute,
				Viewport = new System.Windows.Rect(0, 0, image.PixelWidth, image.PixelHeight)
			};
		}
	}
}
