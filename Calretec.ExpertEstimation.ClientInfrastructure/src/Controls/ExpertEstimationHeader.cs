/*
 * A content control with a string header dependency property and a derived flag telling whether
 * there is any header text to show.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

public class ExpertEstimationHeader : System.Windows.Controls.ContentControl
{
    #region Implementation

    /// <summary>
    /// The default is an empty string, so HeaderVisible starts out false.
    /// </summary>
    public static readonly System.Windows.DependencyProperty HeaderTextProperty = System.Windows.DependencyProperty.Register(nameof(HeaderText), typeof(string), typeof(ExpertEstimationHeader), new System.Windows.PropertyMetadata(string.Empty));

    public string HeaderText
    {
        get => (string)GetValue(HeaderTextProperty);
        set => SetValue(HeaderTextProperty, value);
    }

    /// <summary>
    /// Computed on each read and true only when HeaderText holds a non-whitespace character; null,
    /// empty and blank text all give false.
    /// </summary>
    public bool HeaderVisible => !string.IsNullOrWhiteSpace(HeaderText);

    #endregion
}
