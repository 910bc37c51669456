/*
 * Loads every save point from the query service into Items, newest first, wrapping each DTO in a
 * ProjectSavePointViewModel, and keeps one row focused. Each assignment to FocusedItem publishes a
 * selection message for this lock scope, carrying the focused row and the whole list. A created or
 * deleted save-point message triggers a full reload, which tries to keep focus on the same save
 * point by Id.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Manage.ProjectSavePoints
{
    /// <summary>
    /// The project's save points, read from the server's save points query service and read again when one is created or deleted; the focused save point is the selection its actions receive.
    /// </summary>
    [ViewId(ViewIdReference.ProjectSavePointsViewModelViewId)]
    public class ProjectSavePointsViewModel : ViewModel, IHandle<ProjectSavePointCreatedMessage>, IHandle<ProjectSavePointDeletedMessage>
    {
        private readonly IProjectSavePointsQueryService _projectSavePointsQueryService;
        private ProjectSavePointViewModel _focusedItem;

        public ProjectSavePointsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProjectSavePointsQueryService projectSavePointsQueryService)
            : base(clientEventBroker, securityProvider)
        {
            _projectSavePointsQueryService = projectSavePointsQueryService;
            DisplayName = "Project SavePoints";
            Items = new BindableCollectionEx<ProjectSavePointViewModel>();
        }

        public BindableCollectionEx<ProjectSavePointViewModel> Items { get; }

        public ProjectSavePointViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // This is published on every set, even when the value is unchanged, so each reload
                // sends the selection again. A null value sends an empty selection.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<ProjectSavePointViewModel>(LockScope,
                    value == null ? Array.Empty<ProjectSavePointViewModel>() : new[] { value }, value)
                {
                    // Receivers get the whole list as well as the selection.
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // A null ProjectSavePointsInfo or a null list yields an empty grid. Rows are ordered
            // by UtcCreatedDate descending, so the newest save point comes first.
            Items.ReplaceWith((_projectSavePointsQueryService.GetProjectSavePoints(new GetProjectSavePointsRequest()).ProjectSavePointsInfo?.ProjectSavePoints ?? new System.Collections.Generic.List<Dtos.ProjectSavePoints.ProjectSavePointDto>())
                .OrderByDescending(savePoint => savePoint.UtcCreatedDate).Select(savePoint => new ProjectSavePointViewModel(savePoint)).ToArray());
            // This must run after ReplaceWith while _focusedItem still holds the old row, whose Id
            // is looked up among the new rows. If that save point was deleted, focus falls to the
            // newest row, or to null when the list is empty.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        /// <summary>
        /// Only the fact that a save point was created is used. Its contents are ignored and
        /// everything is read again.
        /// </summary>
        public void Handle(ProjectSavePointCreatedMessage message)
        {
            PopulateData();
        }

        public void Handle(ProjectSavePointDeletedMessage message)
        {
            PopulateData();
        }
    }
}
