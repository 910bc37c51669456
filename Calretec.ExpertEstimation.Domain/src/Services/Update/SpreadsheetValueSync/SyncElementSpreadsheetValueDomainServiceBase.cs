/*
 * Copies values from named cells in project spreadsheet attachments into the managed defines of a
 * cost estimate. Derived services first build a context with one of the two factory overloads,
 * then pass it to the matching sync overload. Both overloads, and the shared list-based routine,
 * take the same steps for each distinct requested name: find the define, follow its spreadsheet
 * link to a named cell, update the value, and report the name when the values match. Attachments
 * are read once per sync call. Every miss is recorded as a warning, and that name is left out of
 * the returned list.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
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
        /// <summary>
        /// Used only for reading, to look up the spreadsheets that defines link to.
        /// </summary>
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;

        protected SyncElementSpreadsheetValueDomainServiceBase(IProjectAttachmentRepository projectAttachmentRepository, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
        }

        /// <summary>
        /// The overload is chosen by the static type of the estimate: an updatable cost estimate
        /// here, and a domain model at 501.
        /// </summary>
        protected ISyncCostEstimateManagedDefinesContext CreateSyncCostEstimateContext(Guid projectId,
            IUpdatableCostEstimate costEstimate,
            IEnumerable<string> managedDefineNamesToSync,
            ManagedDefinesArea area,
            ScheduledCalculationType scheduledCalculationType,
            ICollection<string> warnings)
        {
            return new SyncCostEstimateManagedDefinesContext(projectId, costEstimate, managedDefineNamesToSync, area, scheduledCalculationType, warnings);
        }

        protected ISyncCostEstimateDomainModelManagedDefinesContext CreateSyncCostEstimateContext(Guid projectId,
            ICostEstimateDomainModel costEstimate,
            IEnumerable<string> managedDefineNamesToSync,
            ManagedDefinesArea area,
            ScheduledCalculationType scheduledCalculationType,
            ICollection<string> warnings)
        {
            return new SyncCostEstimateDomainModelManagedDefinesContext(projectId, costEstimate, managedDefineNamesToSync, area, scheduledCalculationType, warnings);
        }

        /// <summary>
        /// Sets each named managed define to the value of the named cell it is linked to and returns
        /// the names of the defines whose value now equals the cell value.
        /// </summary>
        protected IEnumerable<string> SyncCostEstimateManagedDefines(ISyncCostEstimateManagedDefinesContext context)
        {
            // Both a null estimate and a null define list end here. They produce one warning and
            // an empty result.
            if (context.CostEstimate?.ManagedDefines == null)
            {
                context.Warnings.Add(context.Area + " cost estimate was not found.");
                return new List<string>();
            }

            return SyncManagedDefines(context.ProjectId, context.CostEstimate.ManagedDefines, context.ManagedDefinesToSync, context.Area, context.Warnings);
        }

        /// <summary>
        /// The same for any managed define list, such as a resource calculation sheet's.
        /// </summary>
        protected IEnumerable<string> SyncManagedDefines(Guid projectId, IManagedDefines managedDefines, IEnumerable<string> managedDefinesToSync, string area, ICollection<string> warnings)
        {
            var synced = new List<string>();
            // Loaded before the loop, so every name in one call resolves against the same set of
            // attachments.
            var attachmentsById = GetAttachmentsById(projectId);

            // Distinct means a repeated name is synced and returned once. For example, names A, A,
            // B give at most A and B.
            foreach (var name in managedDefinesToSync.Distinct())
            {
                // Names are matched exactly and are case-sensitive. If several defines share a
                // name, only the first one is updated.
                var define = managedDefines.Defines.FirstOrDefault(d => d.Name == name);
                if (define == null)
                {
                    warnings.Add(area + " managed define '" + name + "' was not found.");
                    continue;
                }

                var namedCellDefine = FindLinkedNamedCell(area, name, define.SpreadsheetId, define.SpreadsheetNamedReference, attachmentsById, warnings);
                if (namedCellDefine == null)
                {
                    continue;
                }

                // The define is changed in place. Its name is reported only if its value
                // afterwards equals the cell value, so an update that leaves a different value is
                // left out of the result.
                define.UpdateValue(namedCellDefine.Value);
                if (define.Value == namedCellDefine.Value)
                {
                    synced.Add(name);
                }
            }

            return synced;
        }

        /// <summary>
        /// The same for a cost estimate domain model (a quotation comparison quoter's estimate).
        /// </summary>
        protected IEnumerable<string> SyncCostEstimateManagedDefines(ISyncCostEstimateDomainModelManagedDefinesContext context)
        {
            var synced = new List<string>();
            if (context.CostEstimate?.ManagedDefines == null)
            {
                context.Warnings.Add(context.Area + " cost estimate was not found.");
                return synced;
            }

            // As in the other overload, attachments are read only after the estimate and its
            // defines are known to exist.
            var attachmentsById = GetAttachmentsById(context.ProjectId);

            foreach (var name in context.ManagedDefinesToSync.Distinct())
            {
                var define = context.CostEstimate.ManagedDefines.Defines.FirstOrDefault(d => d.Name == name);
                if (define == null)
                {
                    context.Warnings.Add(context.Area + " managed define '" + name + "' was not found.");
                    continue;
                }

                var namedCellDefine = FindLinkedNamedCell(context.Area, name, define.SpreadsheetId, define.SpreadsheetNamedReference, attachmentsById, context.Warnings);
                if (namedCellDefine == null)
                {
                    continue;
                }

                // Same equality test as at 550: only defines whose value now equals the cell value
                // count as synced.
                define.UpdateValue(namedCellDefine.Value);
                if (define.Value == namedCellDefine.Value)
                {
                    synced.Add(name);
                }
            }

            return synced;
        }

        private IDictionary<Guid, IProjectAttachment> GetAttachmentsById(Guid projectId)
        {
            var attachments = _projectAttachmentRepository.GetForRead(projectId);
            // A null repository result gives an empty map, so every linked define then warns that
            // its spreadsheet could not be found. Attachment ids must be unique, because
            // ToDictionary throws on a repeated key.
            return attachments?.Items.ToDictionary(a => a.Id) ?? new Dictionary<Guid, IProjectAttachment>();
        }

        /// <summary>
        /// The named cell a managed define is linked to, or null with a warning when the link, its
        /// spreadsheet or its named cell is missing.
        /// </summary>
        private static INamedCellDefine FindLinkedNamedCell(string area, string name, Guid spreadsheetId, string spreadsheetNamedReference,
            IDictionary<Guid, IProjectAttachment> attachmentsById, ICollection<string> warnings)
        {
            // The checks run in order: the link, then the spreadsheet, then the named cell. An
            // empty id or an empty reference both count as no link at all.
            if (spreadsheetId == Guid.Empty || string.IsNullOrEmpty(spreadsheetNamedReference))
            {
                warnings.Add(area + " managed define '" + name + "' does not have a spreadsheet link.");
                return null;
            }

            if (!attachmentsById.TryGetValue(spreadsheetId, out var attachment))
            {
                warnings.Add(area + " managed define '" + name + "' is linked to a Spreadsheet that could not be found.");
                return null;
            }

            // The named cell must match the define's reference exactly, by name.
            var namedCellDefine = attachment.NamedCellDefineList.Items.FirstOrDefault(nc => nc.Name == spreadsheetNamedReference);
            if (namedCellDefine == null)
            {
                warnings.Add(area + " managed define '" + name + "' is linked to a Spreadsheet Named Cell that could not be found.");
            }

            // When the named cell is missing, this returns null after its warning has already been
            // added.
            return namedCellDefine;
        }
    }
}
