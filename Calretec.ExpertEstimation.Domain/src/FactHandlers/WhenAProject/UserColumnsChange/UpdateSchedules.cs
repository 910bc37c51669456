/*
 * Keeps the user column values of every direct cost and overhead cost schedule item in step with a
 * change to the project's user columns. Handle compares the old and new column ids to find the
 * added and deleted ones. It then loads both schedules for writing through the unit of work and
 * hands each schedule's items to UpdateColumns. UpdateColumns applies the difference and raises
 * ShardChanged for each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.UserColumnsChange
{
    public class UpdateSchedules : EventHandlerBase, IHandle<ProjectUserColumnsChanged>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        
        public UpdateSchedules(IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository)
            : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
        }

        public void Handle(ProjectUserColumnsChanged fact)
        {
            // Hash sets collapse duplicate ids. The Except results below stay lazy and are
            // evaluated again for each item.
            var oldColumnIds = fact.OldUserColumns.Select(i => i.Id).ToHashSet();
            var newColumnIds = fact.NewUserColumns.Select(i => i.Id).ToHashSet();

            var deletedColumns = oldColumnIds.Except(newColumnIds);
            var addedColumns = newColumnIds.Except(oldColumnIds);

            // The direct cost items are cast to ICostScheduleItem so that both schedules fit in
            // one array, while the overhead items fit as they are. Both schedules are loaded for
            // writing before any item is changed.
            new IEnumerable<ICostScheduleItem>[]
            {
                _directCostScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork).ItemsById.Values.Cast<ICostScheduleItem>(),
                _overheadCostScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork).ItemsById.Values
            }
            .ForEach(schedule => UpdateColumns(schedule, deletedColumns, addedColumns));
        }

        private void UpdateColumns(IEnumerable<ICostScheduleItem> items, IEnumerable<Guid> deletedColumns,
            IEnumerable<Guid> addedColumns)
        {
            items.ForEach(item =>
            {
                // An id cannot be in both sets, since each comes from a set difference. An added
                // id overwrites any existing value with an empty string. ShardChanged is raised
                // for every item, even when neither set has ids.
                deletedColumns.ForEach(columnId => item.UserColumnValues.Remove(columnId));
                addedColumns.ForEach(columnId => item.UserColumnValues[columnId] = string.Empty);

                DomainFacts.Raise(new ShardChanged(item));
            });
        }
    }
}
