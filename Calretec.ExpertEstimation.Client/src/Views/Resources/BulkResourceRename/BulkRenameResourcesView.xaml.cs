/*
 * Code-behind for the bulk resource rename view; it only loads its XAML.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.Resources.BulkResourceRename
{
    public partial class BulkRenameResourcesView : UserControl
    {
        public BulkRenameResourcesView()
        {
            InitializeComponent();
        }
    }
}
