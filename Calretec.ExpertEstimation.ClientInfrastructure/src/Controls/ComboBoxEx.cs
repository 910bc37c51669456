namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls;

/// <summary>
/// A custom ComboBoxEx class that allows TAB stop that goes to the combo box even if the item has been selected in it.
/// </summary>
public class ComboBoxEx : System.Windows.Controls.ComboBox
{
    #region Constructors

    public ComboBoxEx()
        => LayoutUpdated += OnLayoutUpdated;

    #endregion

    #region Implementation

    /// <summary>
    /// Runs on every layout pass until the template's toggle button is found, then does nothing
    /// more.
    /// </summary>
    private void OnLayoutUpdated(object sender, System.EventArgs eventArgs)
    {
        if (_hasTabStopBeenAdjusted)
        {
            return;
        }

        if (System.Windows.Media.VisualTreeHelper.GetChildrenCount(this) == 0)
        {
            return;
        }

        var child = System.Windows.Media.VisualTreeHelper.GetChild(this, 0);

        if (System.Windows.Media.VisualTreeHelper.GetChildrenCount(child) < 2)
        {
            return;
        }

        // Focus goes to the combo box itself instead of its drop-down button, so TAB reaches the
        // box even after an item was selected.
        if (System.Windows.Media.VisualTreeHelper.GetChild(child, 1) is System.Windows.Controls.Primitives.ToggleButton findResult)
        {
            IsTabStop = true;
            findResult.IsTabStop = false;
            _hasTabStopBeenAdjusted = true;
        }
    }

    #endregion

    #region Fields

    private bool _hasTabStopBeenAdjusted;

    #endregion
}
