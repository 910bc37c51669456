namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

/// <summary>
/// Click-type button control which allows you to specify an unlimited number of images and values.
/// The value of type string selects the image that should be displayed in the button.
/// </summary>
public class ButtonWithImageControl : System.Windows.Controls.Button
{
    #region Constructors

    /// <summary>
    /// Constructs the button with image control.
    /// </summary>
    /// <inheritdoc/>
    public ButtonWithImageControl()
    {
        // this is necessary because we would have to specify the name when using the name on the image function,
        // e.g. {commands:ImageFunction {user:InfoImage Animated=True}. Otherwise it would be null.
        // However, we would have to specify the name as content.
        // In case, we do not want to use the specified name on the image function, we can use this function.
        // Only if no name is specified manually on the image function, it is assigned the value of the content.
        Loaded += (sender, args) =>
        {
            // The content is used as the image name only when no name was set, and only once the
            // button has loaded, so an explicit ImageName always wins.
            if (string.IsNullOrWhiteSpace(ImageName) && Content is string)
            {
                ImageName = (string)Content;
            }
        };
    }

    #endregion

    #region Implementation

    // used to determine which image will be shown based on this name
    public string ImageName
    {
        get => (string)GetValue(ImageNameProperty);
        set => SetValue(ImageNameProperty, value);
    }

    public static readonly System.Windows.DependencyProperty ImageNameProperty
        = System.Windows.DependencyProperty.Register("ImageName", typeof(string), typeof(ButtonWithImageControl), new System.Windows.PropertyMetadata(null));

    #endregion
}
