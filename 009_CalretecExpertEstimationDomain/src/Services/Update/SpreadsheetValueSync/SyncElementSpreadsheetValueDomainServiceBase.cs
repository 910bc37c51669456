using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update.SpreadsheetValueSync
{
    /// <summary>
    /// Base of the services that copy linked spreadsheet named cell values into the managed defines
    /// of a cost estimate. Warnings go to the context's collection; nothing is thrown for a define
    /// that cannot be synced.
    /// </summary>
    public abstract class SyncElementSpreadsheetValueDomainServiceBase : DomainServiceThatWritesAggregates
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;

        protected SyncElementSpreadsheetValueDomainServiceBase(IProjectAttachmentRepository projectAttachmentRepository, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
        }

        protected ISyncCostEstimateManagedDefinesContext CreateSyncCostEstimateContext(Guid projectId,
            IUpdatableCostEstimate costEstimate,
            IEnumerable<string> managedDefineNamesToSync,
            ManagedDefinesArea area,
            ScheduledCalculationType scheduledCalculationType,
            ICollection<string> warnings)
        {
            return new SyncCostEstimateManagedDefinesContext(projectId, costEstimate, managedDefineNamesToSync, area, scheduledCalculationType, warnings);
        }

        /// <summary>
        /// Sets each named managed define to the value of the named cell it is linked to and returns
        /// the names of the defines whose value now equals the cell value.
        /// </summary>
        protected IEnumerable<string> SyncCostEstimateManagedDefines(ISyncCostEstimateManagedDefinesContext context)
        {
            var synced = new List<string>();
            if (context.CostEstimate?.ManagedDefines == null)
            {
                context.Warnings.Add(context.Area + " cost estimate was not found.");
                return synced;
            }

            var attachments = _projectAttachmentRepository.GetForRead(context.ProjectId);
            var attachmentsById = attachments?.Items.ToDictionary(a => a.Id) ?? new Dictionary<Guid, IProjectAttachment>();

            foreach (var name in context.ManagedDefinesToSync.Distinct())
            {
                var define = context.CostEstimate.ManagedDefines.Defines.FirstOrDefault(d => d.Name == name);
                if (define == null)
                {
                    context.Warnings.Add(context.Area + " managed define '" + name + "' was not found.");
                    continue;
                }

                if (define.SpreadsheetId == Guid.Empty || string.IsNullOrEmpty(define.SpreadsheetNamedReference))
                {
                    context.Warnings.Add(context.Area + " managed define '" + name + "' does not have a spreadsheet link.");
                    continue;
                }

                if (!attachmentsById.TryGetValue(define.SpreadsheetId, out var attachment))
                {
                    context.Warnings.Add(context.Area + " managed define '" + name + "' is linked to a Spreadsheet that could not be found.");
                    continue;
                }

                var namedCellDefine = attachment.NamedCellDefineList.Items.FirstOrDefault(nc => nc.Name == define.SpreadsheetNamedReference);
                if (namedCellDefine == null)
                {
                    context.Warnings.Add(context.Area + " managed define '" + name + "' is linked to a Spreadsheet Named Cell that could not be found.");
                    continue;
                }

                define.UpdateValue(namedCellDefine.Value);
                if (define.Value == namedCellDefine.Value)
                {
                    synced.Add(name);
                }
            }

            return synced;
        }
    }
}
