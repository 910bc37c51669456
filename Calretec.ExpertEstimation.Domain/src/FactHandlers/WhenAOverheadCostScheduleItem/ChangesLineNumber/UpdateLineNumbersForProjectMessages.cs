/*
 * Keeps project messages in step with overhead cost schedule line numbers. Each
 * line-number-changed fact records the item's new number, grouped by project. On the first fact, a
 * single callback is registered with the unit of work. When that callback runs, it reads whatever
 * has been recorded by then, loads each project's messages, and rewrites the line numbers on
 * messages that refer to a changed item, either by entity Id or as source or destination. It then
 * replaces that project's messages source by source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesLineNumber
{
    public class UpdateLineNumbersForProjectMessages : EventHandlerBase,
        IHandle<OverheadCostScheduleLineNumberChanged>
    {
        private readonly IProjectMessagesQueryDomainService        _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService    _projectMessageManagementDomainService;
        /// <summary>
        /// Project Id mapped to item Id mapped to new line number; the callback reads this field
        /// when it runs, so facts recorded after registration are still included.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, int>>    _newLineNumbersByIdByProjectId;
        private          bool                                  _isQueued;

        public UpdateLineNumbersForProjectMessages(IUnitOfWork                        unitOfWork,
                                                          IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
                                                          IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
        {
            _projectMessagesQueryDomainService     = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _newLineNumbersByIdByProjectId         = new Dictionary<Guid, Dictionary<Guid, int>>();
        }

        public void Handle(OverheadCostScheduleLineNumberChanged fact)
        {
            // Queue the callback the first time
            if (!_isQueued)
            {

                // Registered only once per handler instance; the lambda captures the handler, not
                // a snapshot of the dictionary.
                UnitOfWork.AddProjectMessageUpdateCallback(() =>
                {
                    foreach (KeyValuePair<Guid, Dictionary<Guid, int>> projectIdKvp in _newLineNumbersByIdByProjectId)
                    {
                        // Loaded once per project, and the same list objects are edited in place
                        // and then written back below.
                        List<ProjectMessage> projectMessages = _projectMessagesQueryDomainService.GetProjectMessages(projectIdKvp.Key);
                        foreach (KeyValuePair<Guid, int> itemIdKvp in projectIdKvp.Value)
                        {
                            // Only messages whose EntityId is the changed item and that are
                            // ProjectMessageWithLineNumber get LineNumber set; other message types
                            // with that EntityId are left as they are.
                            foreach ( ProjectMessage projectMessage in projectMessages.Where( i => i.EntityId == itemIdKvp.Key).ToArray())
                            {
                                if(projectMessage is ProjectMessageWithLineNumber projectMessageWitlineNumber)
                                {
                                    projectMessageWitlineNumber.LineNumber = itemIdKvp.Value;
                                }
                            }
                            foreach ( ProjectMessageWithSourceAndDestinationLineNumbers projectMessageWithLineNumbers in 
                                     projectMessages.Where(i => i is ProjectMessageWithSourceAndDestinationLineNumbers)
                                                    .Cast<ProjectMessageWithSourceAndDestinationLineNumbers>()
                                                    .Where( i => i.SourceItemId == itemIdKvp.Key || i.DestinationItemId == itemIdKvp.Key).ToArray())
                            {
                                if (projectMessageWithLineNumbers.SourceItemId == itemIdKvp.Key)
                                {
                                    projectMessageWithLineNumbers.SourceLineNumber = itemIdKvp.Value;
                                }
                                if (projectMessageWithLineNumbers.DestinationItemId == itemIdKvp.Key)
                                {
                                    projectMessageWithLineNumbers.DestinationLineNumber = itemIdKvp.Value;
                                }
                            }
                        }
                        // Every loaded message is written back, changed or not, one
                        // ReplaceMessagesForProjectSource call per distinct Source; a project with
                        // no messages produces no groups and no calls.
                        projectMessages.GroupBy(g => g.Source)
                                       .ForEach(
                                                gr =>
                                                    _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                                                                                                                     projectIdKvp.Key, gr.Key,
                                                                                                                     gr.ToArray()));
                    }
                });

                _isQueued = true;
            }

            // Creates the inner dictionary the first time a project is seen; the indexer below
            // then overwrites any earlier number for the same item, so the last line number wins.
            if (!_newLineNumbersByIdByProjectId.ContainsKey(fact.ProjectId))
            {
                _newLineNumbersByIdByProjectId[fact.ProjectId] = new Dictionary<Guid, int>();
            }
            _newLineNumbersByIdByProjectId[fact.ProjectId][fact.Item.Id] = fact.Item.LineNumber;

        }
    }
}
