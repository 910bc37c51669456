/*
 * Holds two arrays of user-column models, one for cost schedule columns and one for resource
 * columns. Load fills both from a single project-properties query, and Clear empties them. The two
 * change handlers do nothing until a load has set IsLoaded. After that, each handler merges the
 * server's full column list into the matching array under the shared lock. It then publishes the
 * resulting added, removed and updated arrays after the lock is released. Readers get the arrays,
 * or dictionaries rebuilt from them on every read, and the request handler hands out the held
 * array itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UserDefinedColumns;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Client.Providers.CostSchedule
{
    /// <summary>
    /// The open project's user-defined columns of the cost schedules and of the resources, loaded
    /// from the project properties. The server sends the whole column set whenever it changes;
    /// the difference to the held set is published as added, removed and updated columns.
    /// </summary>
    public class UserColumnsProvider : IUserColumnsProvider,
        IHandle<ProjectUserColumnsChangedMessage>,
        IHandle<ResourceUserColumnsChangedMessage>,
        IHandle<GetUserDefinedColumnInformationClientRequest>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IProjectQueryService _projectQueryService;
        /// <summary>
        /// Serialises the swaps of both arrays and of IsLoaded. Each write replaces an array
        /// reference instead of editing an array, so a reader holding an earlier array keeps the
        /// same set of columns, though Merge may rename kept models in place.
        /// </summary>
        private readonly object _lock = new object();

        private UserColumnModel[] _scheduleUserColumns = Array.Empty<UserColumnModel>();
        private UserColumnModel[] _resourceUserColumns = Array.Empty<UserColumnModel>();

        public UserColumnsProvider(IClientEventBroker clientEventBroker, IProjectQueryService projectQueryService)
        {
            _clientEventBroker = clientEventBroker;
            _projectQueryService = projectQueryService;
        }

        public bool IsLoaded { get; private set; }

        public IReadOnlyCollection<UserColumnModel> ScheduleUserColumns => _scheduleUserColumns;

        /// <summary>
        /// Built anew on each read; ToDictionary throws if two held columns share an id.
        /// </summary>
        public IReadOnlyDictionary<Guid, string> ScheduleUserColumnNamesById => _scheduleUserColumns.ToDictionary(c => c.Id, c => c.Name);

        /// <summary>
        /// Names are matched ignoring case, as UserColumnModel compares them.
        /// </summary>
        public IReadOnlyDictionary<string, Guid> ScheduleUserColumnIdsByName
        {
            get
            {
                var idsByName = new Dictionary<string, Guid>(StringComparer.CurrentCultureIgnoreCase);
                // Columns with a null name are left out because a dictionary key cannot be null.
                foreach (var column in _scheduleUserColumns.Where(c => c.Name != null))
                {
                    // Assigning by index instead of Add means names equal apart from case do not
                    // throw: the later column in the array wins. For example, "Cost" followed by
                    // "cost" maps to the second column's id.
                    idsByName[column.Name] = column.Id;
                }

                return idsByName;
            }
        }

        public IReadOnlyCollection<UserColumnModel> ResourceUserColumns => _resourceUserColumns;

        public IReadOnlyDictionary<Guid, string> ResourceUserColumnNamesById => _resourceUserColumns.ToDictionary(c => c.Id, c => c.Name);

        public void Clear()
        {
            lock (_lock)
            {
                _scheduleUserColumns = Array.Empty<UserColumnModel>();
                _resourceUserColumns = Array.Empty<UserColumnModel>();
                IsLoaded = false;
            }
        }

        public void Load(CancellationToken cancelToken)
        {
            // A cancelled load returns before the query and leaves IsLoaded and the held arrays as
            // they were.
            if (cancelToken.IsCancellationRequested) return;

            // The server query runs before the lock is taken, so readers are only blocked while
            // the results are swapped in. A null properties object or section gives an empty array
            // through ToModels.
            var properties = _projectQueryService.GetProjectProperties(new GetProjectPropertiesRequest()).ProjectProperties;

            lock (_lock)
            {
                _scheduleUserColumns = ToModels(properties?.Schedules?.ProjectUserColumns, UserColumnType.Schedule);
                _resourceUserColumns = ToModels(properties?.Resources?.ResourceUserColumns, UserColumnType.Resource);
                IsLoaded = true;
            }

            // Sent after the lock is released and only when the load ran through, so handlers of
            // this message read the new columns.
            _clientEventBroker.PublishClientMessage(new UserColumnsLoadedClientMessage());
        }

        public void Handle(ProjectUserColumnsChangedMessage message)
        {
            // Notices that arrive before the first load, or after Clear, are dropped; the next
            // Load reads the full set anyway.
            if (!IsLoaded) return;

            UserColumnModel[] added, removed, updated;
            lock (_lock)
            {
                // Merge touches no field, so the only shared write is this array swap; the change
                // message goes out after the lock is released.
                _scheduleUserColumns = Merge(_scheduleUserColumns, message.Columns, UserColumnType.Schedule, out added, out removed, out updated);
            }

            _clientEventBroker.PublishClientMessage(new UserColumnsChangedClientMessage(added, removed, updated));
        }

        public void Handle(ResourceUserColumnsChangedMessage message)
        {
            if (!IsLoaded) return;

            UserColumnModel[] added, removed, updated;
            lock (_lock)
            {
                _resourceUserColumns = Merge(_resourceUserColumns, message.Columns, UserColumnType.Resource, out added, out removed, out updated);
            }

            _clientEventBroker.PublishClientMessage(new ResourceUserColumnsChangedClientMessage(added, removed, updated));
        }

        /// <summary>
        /// Answers the user-column lookups and the reports with the held columns of the asked kind.
        /// </summary>
        public void Handle(GetUserDefinedColumnInformationClientRequest request)
        {
            // The held array itself is handed over, not a copy. Any type other than Resource gets
            // the schedule columns.
            request.UserDefinedColumns = request.UserColumnType == UserColumnType.Resource ? _resourceUserColumns : _scheduleUserColumns;
            request.IsHandled = true;
        }

        private static UserColumnModel[] ToModels(IEnumerable<ProjectUserColumnDto> dtos, UserColumnType type)
        {
            // A null sequence gives an empty array, so the held arrays are never null.
            return dtos?.Select(dto => new UserColumnModel(dto, type)).ToArray() ?? Array.Empty<UserColumnModel>();
        }

        /// <summary>
        /// The new set in the server's order; columns kept by id keep their model instance, changed
        /// in place, so holders of a model see the new name.
        /// </summary>
        private static UserColumnModel[] Merge(UserColumnModel[] current, IEnumerable<ProjectUserColumnDto> columns, UserColumnType type,
            out UserColumnModel[] added, out UserColumnModel[] removed, out UserColumnModel[] updated)
        {
            var dtos = (columns ?? Enumerable.Empty<ProjectUserColumnDto>()).ToArray();
            // ToDictionary throws if the held set has two columns with one id.
            var currentById = current.ToDictionary(c => c.Id);
            var newIds = new HashSet<Guid>(dtos.Select(d => d.Id));

            var addedList = new List<UserColumnModel>();
            var updatedList = new List<UserColumnModel>();
            var result = new List<UserColumnModel>();

            // Worked example: held A, B, C and the server sends C', A, D, where C' has a new name.
            // The result is C (renamed in place), A, D (new model); added = [D], updated = [C],
            // removed = [B].
            foreach (var dto in dtos)
            {
                if (currentById.TryGetValue(dto.Id, out var model))
                {
                    // Only a change of name, description or reference counts as an update, and
                    // only these three are copied onto a kept model.
                    if (model.Name != dto.Name || model.Description != dto.Description || model.Reference != dto.Reference)
                    {
                        model.Name = dto.Name;
                        model.Description = dto.Description;
                        model.Reference = dto.Reference;
                        updatedList.Add(model);
                    }
                }
                else
                {
                    model = new UserColumnModel(dto, type);
                    addedList.Add(model);
                }

                result.Add(model);
            }

            added = addedList.ToArray();
            updated = updatedList.ToArray();
            // Removed columns are the held ones whose ids are absent from the new set, in their
            // held order.
            removed = current.Where(c => !newIds.Contains(c.Id)).ToArray();
            return result.ToArray();
        }
    }
}
