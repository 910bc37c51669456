/*
 * Copies spreadsheet named-cell values into the project's global defines, driven by the element
 * list in an ISyncSpreadsheetDefinesContext. The global define list is loaded once for write. For
 * each element, the define is found by name, its spreadsheet link is followed through
 * context.AttachmentsById, and the named cell is found in that attachment. The cell's value is
 * then set on the define. Ids of defines whose SetValue returned true are gathered, and after the
 * loop they are published together in one GlobalDefinesUpdated fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    /// <summary>
    /// Copies each linked spreadsheet named cell value into its global define. Each skipped element
    /// adds one warning and the pass continues with the next.
    /// </summary>
    public class SyncGlobalDefinesDomainService : DomainServiceThatWritesAggregates, ISyncGlobalDefinesDomainService
    {
        private readonly IGlobalDefineListRepository _globalDefineListRepository;

        public SyncGlobalDefinesDomainService(IGlobalDefineListRepository globalDefineListRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
        }

        public void Sync(ISyncSpreadsheetDefinesContext context)
        {
            // Nothing to sync, so the global defines are never loaded for write.
            if (context.GlobalDefineElements.IsNullOrEmpty())
            {
                return;
            }

            var globalDefines = _globalDefineListRepository.GetForWrite(context.ProjectId, UnitOfWork);
            // The lock is matched against the Id of the whole define list, not single defines. One
            // lock therefore stops the pass for every element with a single warning, and no
            // element's Success is set.
            if (context.ProjectLocks.Any(i => i.RecordId == globalDefines.Id))
            {
                context.Warnings.Add("Global Defines are currently locked.");
                return;
            }

            // These Ids go into the single fact raised after the loop.
            var updatedIds = new List<Guid>();
            foreach (var globalDefineElement in context.GlobalDefineElements)
            {
                // The string match is exact and case-sensitive. If two defines share a name, only
                // the first is used.
                var globalDefine = globalDefines.Items.FirstOrDefault(gd => gd.Name == globalDefineElement.GlobalDefineName);
                if (globalDefine == null)
                {
                    context.Warnings.Add("Global Define '" + globalDefineElement.GlobalDefineName + "' was not found.");
                    continue;
                }

                // A define counts as linked only when it has both a non-empty spreadsheet Id and a
                // non-empty named reference. Either one missing produces this warning.
                if (globalDefine.SpreadsheetId == Guid.Empty || string.IsNullOrEmpty(globalDefine.SpreadsheetNamedReference))
                {
                    context.Warnings.Add("Global Define '" + globalDefine.Name + "' does not have a spreadsheet link.");
                    continue;
                }

                // Attachments come already loaded in the context rather than from a repository
                // here. An Id with no entry gives null, which the next check reports.
                var projectAttachment = context.AttachmentsById.GetValueOrDefault(globalDefine.SpreadsheetId);
                if (projectAttachment == null)
                {
                    context.Warnings.Add("Global Define '" + globalDefine.Name + "' is linked to a Spreadsheet that could not be found.");
                    continue;
                }

                // The cell is matched by exact name against the define's named reference, and the
                // first match wins.
                var namedCellDefine = projectAttachment.NamedCellDefineList.Items.FirstOrDefault(nc => nc.Name == globalDefine.SpreadsheetNamedReference);
                if (namedCellDefine == null)
                {
                    context.Warnings.Add("Global Define '" + globalDefine.Name + "' is linked to a Spreadsheet Named Cell that could not be found.");
                    continue;
                }

                // Only defines whose SetValue returns true are listed as updated.
                if (globalDefine.SetValue(context.ProjectId, namedCellDefine.Value))
                {
                    updatedIds.Add(globalDefine.Id);
                }

                // Success compares the define's value after the call with the cell's value and
                // does not use SetValue's return. A define whose SetValue returned false is still
                // successful when the two values are equal.
                globalDefineElement.Success = globalDefine.Value == namedCellDefine.Value;
            }

            if (updatedIds.Any())
            {
                // The fact is raised only if at least one define was updated. It carries the whole
                // list together with just the updated Ids.
                DomainFacts.Raise(new GlobalDefinesUpdated(context.ProjectId, globalDefines) { UpdatedDefineIds = updatedIds.ToArray() });
            }
        }
    }
}
