/*
 * WPF user control code-behind whose only work is loading its XAML markup in the constructor, so
 * everything it shows comes from that markup.
 */
using System.Windows;
using System.Windows.Controls;
using FluentValidation.Results;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.SubcontractorDetails
{
    /// <summary>
    /// Interaction Logic for SelectRfqSpreadsheetView
    /// </summary>
    public partial class SelectSubcontractorRfqImportView : UserControl
    {
        public SelectSubcontractorRfqImportView()
        {
            InitializeComponent();
        }
    }
}
