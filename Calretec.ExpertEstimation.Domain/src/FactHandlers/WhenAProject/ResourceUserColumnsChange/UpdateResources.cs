/*
 * Keeps each resource's user column values in step with a change to the project's resource user
 * columns. Handle loads the resource schedule for writing through the unit of work. It then
 * compares the old and new column ids to work out which columns were added and which were removed.
 * UpdateColumns applies that difference to every resource and raises ShardChanged for each one.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ResourceUserColumnsChange
{
    public class UpdateResources : EventHandlerBase, IHandle<ResourceUserColumnsChanged>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public UpdateResources(IResourceScheduleRepository resourceScheduleRepository,
            IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Handle(ResourceUserColumnsChanged fact)
        {
            var resourceSchedule = _resourceScheduleRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            // Columns are matched by Id only. A column that keeps its id counts as neither added
            // nor removed, so its values stay.
            var oldColumnIds = fact.OldUserColumns.Select(i => i.Id).ToArray();
            var newColumnIds = fact.NewUserColumns.Select(i => i.Id).ToArray();

            // Except is lazy, so these sequences are evaluated again for each resource. For old
            // ids {A,B} and new ids {B,C}, added is {C} and deleted is {A}.
            var addedColumns = newColumnIds.Except(oldColumnIds);
            var deletedColumns = oldColumnIds.Except(newColumnIds);

            resourceSchedule.ItemsById.Values.ForEach(resource => UpdateColumns(resource, addedColumns, deletedColumns));
        }

        private void UpdateColumns(IUpdatableResource resource, System.Collections.Generic.IEnumerable<Guid> addedColumns,
            System.Collections.Generic.IEnumerable<Guid> deletedColumns)
        {
            // Removed ids lose their value, and each added id gets an empty string, overwriting
            // any value already stored under it. ShardChanged is raised for every resource, even
            // when both sets are empty.
            deletedColumns.ForEach(columnId => resource.UserColumnValues.Remove(columnId));
            addedColumns.ForEach(columnId => resource.UserColumnValues[columnId] = string.Empty);
            DomainFacts.Raise(new ShardChanged(resource));
        }
    }
}
