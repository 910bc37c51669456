/*
 * Shows a resource grid grouped by resource type, and hands user-defined column data to a shared
 * extension that builds columns on that grid.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;

namespace Calretec.ExpertEstimation.Modules.Reports.Views.Resource
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Xpf.Grid;

    public partial class ResourceSelectionView : UserControl, IHaveAGrid
    {
        /// <summary>
        /// The same instance goes to every GenerateUserColumns call, so its Guid-keyed entries last
        /// as long as the view.
        /// </summary>
        private readonly IDictionary<Guid, GridColumn> _userColumns = new Dictionary<Guid, GridColumn>();

        public ResourceSelectionView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the grid and the column.
            Grid.GroupBy(ColumnResourceType);
        }

        /// <summary>
        /// FindResource throws if the key is missing, and a resource that is not a Style becomes
        /// null.
        /// </summary>
        public void RecieveUserDefinedColumnInformation(IEnumerable<UserColumnModel> userColumnModels)
        => Grid.GenerateUserColumns(userColumnModels, _userColumns, FindResource(@"ReadOnlyUserColumnStyle") as Style);

        /// <summary>
        /// Meets IHaveAGrid with the grid declared in the markup.
        /// </summary>
        public ZoomableGridControl Grid => ProjectResources;
    }
}
