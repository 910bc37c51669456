using System.Windows;
using System.Windows.Controls;


namespace Calretec.ExpertEstimation.Client.Views.OpeningNote
{
    public partial class OpeningNotePopupView : UserControl
    {
        public OpeningNotePopupView()
        {
            InitializeComponent();
            Loaded += OpeningNotePopupView_Loaded;
        }

        /// <summary>
        /// Detaches itself, so this handler runs on the first Loaded only, even if the view is
        /// loaded again.
        /// </summary>
        private void OpeningNotePopupView_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OpeningNotePopupView_Loaded;
        }
    }
}
