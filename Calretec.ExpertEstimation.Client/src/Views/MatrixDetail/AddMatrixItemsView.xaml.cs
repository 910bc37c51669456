using System;
using System.Windows.Controls;
using Calretec.ExpertEstimation.Enums.Matrices;

namespace Calretec.ExpertEstimation.Client.Views.MatrixDetail
{
    /// <summary>
    /// Dialog for the ranges and template choice of a block of new matrix items.
    /// </summary>
    public partial class AddMatrixItemsView : UserControl
    {
        public AddMatrixItemsView()
        {
            InitializeComponent();
            TemplateOption.ItemsSource = Enum.GetValues(typeof(NewMatrixItemTemplateSelection));
        }
    }
}
