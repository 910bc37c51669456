/*
 * Copies a project's spread groups out as name, unit and description models, and rebuilds them in
 * a target project during import. Import reads groups from the export model and finds each group's
 * schedule items by matching line numbers against the target project's direct cost schedule. That
 * schedule must therefore already hold the items before Import runs. New groups are written
 * through the unit of work held by the base class.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class SpreadGroupsImportExportDomainService : DomainServiceThatWritesAggregates, ISpreadGroupsImportExportDomainService, IImportAndExport
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public SpreadGroupsImportExportDomainService(IUnitOfWork unitOfWork, ISpreadGroupsRepository spreadGroupsRepository, IDirectCostScheduleRepository directCostScheduleRepository)
            : base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public SpreadGroupExportModel[] Export(Guid projectId)
        {
            var spreadGroups = _spreadGroupsRepository.GetForRead(projectId, true);

            // Which items belong to each group is not written here. Import rebuilds that
            // membership from the SpreadGroupName on each exported schedule item.
            return spreadGroups.Items.Select(g => new SpreadGroupExportModel
            {
                Name = g.Name,
                Unit = g.Unit,
                Description = g.Description
            }).ToArray();
        }

        public void Import(IProjectImportContext importContext)
        {
            // Returns before loading any repository when there is no group list or it has no
            // groups.
            if (importContext.ExportModel.SpreadGroupList == null || importContext.ExportModel.SpreadGroupList.Groups.IsNullOrEmpty())
            {
                return;
            }
            // The groups are loaded for write under the shared unit of work, so the groups added
            // below are saved with it.
            var spreadGroups = _spreadGroupsRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            var directCostSchedule = _directCostScheduleRepository.GetForRead(importContext.ProjectId, false);

            importContext.ExportModel.SpreadGroupList.Groups.ForEach(m =>
            {
                // Items are matched by line number. If exported items 10 and 12 name this group,
                // the ids of the target schedule items numbered 10 and 12 are collected.
                var exportedLineNumbers = importContext.ExportModel.DirectCostSchedule.Items.Where(i => i.SpreadGroupName == m.Name).Select(i => i.LineNumber).ToArray();
                var exportedDirectCostScheduleItemIds = directCostSchedule.ItemsById.Values.Where(i => exportedLineNumbers.Contains(i.LineNumber)).Select(i => i.Id).ToArray();
                // A count mismatch, such as two exported line numbers but only one matching target
                // item, throws before this group is added.
                if (exportedLineNumbers.Count() != exportedDirectCostScheduleItemIds.Count())
                {
                    throw new ExpertEstimationException($"Not all of the schedule items could get found for spread group {m.Name}");
                }

                spreadGroups.AddGroup(m.Name, m.Unit, m.Description, exportedDirectCostScheduleItemIds);
            });
        }
    }
}
