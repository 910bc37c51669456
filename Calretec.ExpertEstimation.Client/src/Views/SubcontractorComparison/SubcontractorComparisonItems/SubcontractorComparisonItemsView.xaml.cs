/*
 * Code-behind for a grid view that answers two event-broker requests: copying the selected cells
 * to the clipboard and rebuilding user-defined columns. To rebuild, it reads the schedule columns
 * from the injected provider. It then passes them to the grid's column-generation extension,
 * together with a persistent map from Guid to column and a read-only cell style taken from
 * resources. The lock scope is kept only so callers can set it through SetLockScope and read it
 * back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.SubcontractorComparisonItems
{
    public partial class SubcontractorComparisonItemsView : IHaveLockScope, IHaveAGrid,
        IHandle<CopySelectedCellsToClipboardClientRequest>,
        IHandle<RestoreDynamicColumnsClientRequest>
    {
        private readonly IUserColumnsProvider _userColumnsProvider;
        /// <summary>
        /// Kept for the whole life of the view and passed to every generation call, so all restore
        /// requests share one map from user-column ids to grid columns.
        /// </summary>
        private readonly IDictionary<Guid, GridColumn> _userColumns = new Dictionary<Guid, GridColumn>();

        public SubcontractorComparisonItemsView(IUserColumnsProvider userColumnsProvider)
        {
            _userColumnsProvider = userColumnsProvider;
            InitializeComponent();
        }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public ZoomableGridControl Grid => SubcontractorItems;

        public Guid LockScope { get; private set; }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        private void GenerateUserColumns(IEnumerable<UserColumnModel> columns)
        {
            Grid.GenerateUserColumns(
                columns,
                _userColumns,
                FindResource("ReadOnlyUserColumnStyle") as System.Windows.Style
            );
        }

        public void Handle(RestoreDynamicColumnsClientRequest message)
        {
            GenerateUserColumns(
                _userColumnsProvider.ScheduleUserColumns
                );
            message.IsHandled = true;
        }
    }
}
