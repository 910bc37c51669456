/*
 * Code-behind for a user control that only loads its XAML content when constructed.
 */
using System.Windows.Controls;

namespace Calretec.ExpertEstimation.Client.Views.File.Projects;

public partial class ExportWithAttachmentsView : UserControl
{
    public ExportWithAttachmentsView()
    {
        InitializeComponent();
    }
}
