/*
 * Code-behind for a WPF user control that only loads its XAML-defined content through
 * InitializeComponent in the constructor and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using FluentValidation.Results;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.DistributeLumpSumValue
{
    /// <summary>
    /// Interaction Logic for DistributeLumpSumValueView
    /// </summary>
    public partial class DistributeLumpSumValueView : UserControl
    {
        public DistributeLumpSumValueView()
        {
            InitializeComponent();
        }
    }
}
