/*
 * Gathers new line numbers of direct cost schedule items, grouped by project, and registers one
 * callback with the unit of work that later rewrites the line numbers stored in that project's
 * messages. Handle only records numbers and registers the callback on its first call. Because the
 * callback reads the field when it runs, every fact handled by this instance before then is
 * included in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesLineNumber
{
    public class UpdateLineNumbersForProjectMessages : EventHandlerBase, IHandle<DirectCostScheduleLineNumberChanged>, IHandleFacts
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// Project id to (item id to new line number); the last number per item wins.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, int>> _newLineNumbersByIdByProjectId;
        /// <summary>
        /// Ensures the callback is registered only once per handler instance.
        /// </summary>
        private bool _isQueued;

        public UpdateLineNumbersForProjectMessages(IUnitOfWork unitOfWork, IProjectMessagesQueryDomainService projectMessagesQueryDomainService, IProjectMessageManagementDomainService projectMessageManagementDomainService)
            : base(unitOfWork)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _newLineNumbersByIdByProjectId = new Dictionary<Guid, Dictionary<Guid, int>>();
        }

        public void Handle(DirectCostScheduleLineNumberChanged fact)
        {
            if (!_isQueued)
            {
                UnitOfWork.AddProjectMessageUpdateCallback(() =>
                {
                    foreach (var projectIdKvp in _newLineNumbersByIdByProjectId)
                    {
                        var messages = _projectMessagesQueryDomainService.GetProjectMessages(projectIdKvp.Key);

                        // ToLookup returns an empty sequence for a missing key, so items that no
                        // message refers to cause no updates.
                        var byItemId = messages.OfType<ProjectMessageWithLineNumber>().ToLookup(pm => pm.EntityId);
                        // Messages with source and destination line numbers are indexed twice, so
                        // a message whose source and destination items both change gets both
                        // numbers updated.
                        var bySource = messages.OfType<ProjectMessageWithSourceAndDestinationLineNumbers>().ToLookup(p => p.SourceItemId);
                        var byDest = messages.OfType<ProjectMessageWithSourceAndDestinationLineNumbers>().ToLookup(p => p.DestinationItemId);

                        foreach (var itemIdKvp in projectIdKvp.Value)
                        {
                            byItemId[itemIdKvp.Key].ForEach(p => p.LineNumber = itemIdKvp.Value);
                            bySource[itemIdKvp.Key].ForEach(s => s.SourceLineNumber = itemIdKvp.Value);
                            byDest[itemIdKvp.Key].ForEach(s => s.DestinationLineNumber = itemIdKvp.Value);
                        }

                        // Every message of the project, changed or not, is written back in groups
                        // by Source, with one replace call per source.
                        messages.GroupBy(g => g.Source)
                            .ForEach(gr => _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectIdKvp.Key, gr.Key, gr.ToArray()));
                    }
                });
                _isQueued = true;
            }

            // The inner dictionary is created on the first fact for a project.
            if (!_newLineNumbersByIdByProjectId.ContainsKey(fact.ProjectId))
            {
                _newLineNumbersByIdByProjectId[fact.ProjectId] = new Dictionary<Guid, int>();
            }
            _newLineNumbersByIdByProjectId[fact.ProjectId][fact.Item.Id] = fact.Item.LineNumber;

        }
    }
}
