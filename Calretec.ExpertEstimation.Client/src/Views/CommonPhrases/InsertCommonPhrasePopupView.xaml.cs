/*
 * Popup code-behind that moves keyboard focus to the common-phrase grid once the control has
 * loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.CommonPhrases;

public partial class InsertCommonPhrasePopupView : UserControl
{
    public InsertCommonPhrasePopupView()
    {
        InitializeComponent();
        Loaded += OnLoaded;
    }

    private void OnLoaded (object sender, RoutedEventArgs e)
    {
        // Detaching first means focus is set only on the first Loaded event, not each time the
        // control is loaded again.
        Loaded -= OnLoaded;
        GridControlCommonPhrases.Focus();
    }
}
