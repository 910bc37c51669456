/*
 * Partial view class whose constructor only loads its XAML-defined content; no other behaviour is
 * declared here.
 */
using System.Windows;
using System.Windows.Controls;
using FluentValidation.Results;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.SubcontractorDetails
{
    public partial class SelectExportFileView
    {
        public SelectExportFileView()
        {
            InitializeComponent();
        }
    }
}
