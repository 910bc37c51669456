using System.Windows;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Client.ViewModels.OpeningNote;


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
        /// loaded again; it puts the view model's note into the read-only editor.
        /// </summary>
        private void OpeningNotePopupView_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OpeningNotePopupView_Loaded;
            if (DataContext is OpeningNotePopupViewModel viewModel)
            {
                OpeningNoteEditControl.OpenDocumentBytes = viewModel.OpeningNoteDocument;
            }
        }
    }
}
