/*
 * Code-behind for the details grid, which reacts to event-broker messages by committing pending
 * edits, refreshing total summaries, copying the selected cells and rebuilding user columns from
 * the provider. On its first Loaded event it hooks grid focus to publish a message that carries
 * the lock scope, then refreshes the data. A display-text handler blanks every cell in heading
 * rows except three identifying fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Providers.CostSchedule;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.Views.SubcontractorComparison.SubcontractorDetails
{
    public partial class SubcontractorDetailsView : IHaveLockScope, IHaveAGrid,
        IHandle<CommitGridEditClientRequest>,
        IHandle<UpdateTotalSummaryClientMessage>,
        IHandle<CopySelectedCellsToClipboardClientRequest>,
        IHandle<RestoreDynamicColumnsClientRequest>
    {
        /// <summary>
        /// Fields whose text stays visible on heading rows; matching is exact and case-sensitive
        /// because the set uses the default string comparer.
        /// </summary>
        private static readonly HashSet<string> _headingFieldsSet = new HashSet<string>
        {
            "LineNumber",
            "Description",
            "ItemNumber"
        };

        private readonly IClientEventBroker _clientEventBroker;
        private readonly IUserColumnsProvider _userColumnsProvider;
        /// <summary>
        /// Shared by every restore request, so generated user columns are tracked in one map for as
        /// long as the view lives.
        /// </summary>
        private readonly IDictionary<Guid, GridColumn> _userColumns = new Dictionary<Guid, GridColumn>();

        public SubcontractorDetailsView(IClientEventBroker clientEventBroker, IUserColumnsProvider userColumnsProvider)
        {
            _clientEventBroker = clientEventBroker;
            _userColumnsProvider = userColumnsProvider;

            InitializeComponent();

            Loaded += SubcontractorDetailsViewLoaded;
        }

        public void Handle(CommitGridEditClientRequest message)
        {
            DetailsGrid.View.CommitEditing();
            message.IsHandled = true;
        }

        public void Handle(CopySelectedCellsToClipboardClientRequest message)
        {
            message.IsHandled = true;
            message.ClipboardFormats = Grid.GetSelectedContentsForClipboard();
        }

        public void Handle(UpdateTotalSummaryClientMessage clientMessage)
        {
            Grid.UpdateTotalSummary();
        }

        public ZoomableGridControl Grid => DetailsGrid;

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        private void GridControlOnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs args)
        {
            // Rows of any other type, and detail rows that are not headings, keep the grid's
            // normal display text.
            if (!(args.Row is SubcontractorDetailsItemViewModel row) ||
                !row.IsHeadingRow)
                return;

            // Example: on a heading row the Description cell keeps its text, while a cell in any
            // field outside the set shows an empty string.
            if (!_headingFieldsSet.Contains(args.Column.FieldName))
                args.DisplayText = string.Empty;
        }

        private void SubcontractorDetailsViewLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to the visual tree, and without
            // this unsubscribe a further focus handler would be added each time, so every focus
            // would publish duplicate messages.
            Loaded -= SubcontractorDetailsViewLoaded;

            // The lambda reads LockScope when focus arrives, so a scope set after loading is still
            // the one that gets published.
            Grid.GotFocus += (a, b) =>
            {
                _clientEventBroker.PublishClientMessage(
                    new GridHasFocusClientMessage(LockScope)
                );
            };

            Grid.RefreshData();
        }

        private void GenerateUserColumns(IEnumerable<UserColumnModel> columns)
        {
            Grid.GenerateUserColumns(
                columns,
                _userColumns,
                FindResource("UnstyledReadOnlyUserColumnStyle") as System.Windows.Style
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
