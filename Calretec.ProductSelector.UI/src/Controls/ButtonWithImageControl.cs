using System.Windows;
using System.Windows.Controls;

namespace Calretec.ProductSelector.UI.Controls
{
	/// <summary>
	/// A button showing a caption, with the name of the image it stands for (as 007's button of
	/// this name); the caption is shown as the content when no content is set.
	/// </summary>
	public class ButtonWithImageControl : Button
	{
		public static readonly DependencyProperty ImageNameProperty =
			DependencyProperty.Register(nameof(ImageName), typeof(string), typeof(ButtonWithImageControl), new PropertyMetadata(null));

		public static readonly DependencyProperty CaptionProperty =
			DependencyProperty.Register(nameof(Caption), typeof(string), typeof(ButtonWithImageControl), new PropertyMetadata(null, OnCaptionChanged));

		public string ImageName
		{
			get => (string)GetValue(ImageNameProperty);
			set => SetValue(ImageNameProperty, value);
		}

		public string Caption
		{
			get => (string)GetValue(CaptionProperty);
			set => SetValue(CaptionProperty, value);
		}

		private static void OnCaptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var button = (ButtonWithImageControl)d;
			if (button.Content == null || Equals(button.Content, e.OldValue))
			{
				button.Content = e.NewValue;
			}
		}
	}
}
