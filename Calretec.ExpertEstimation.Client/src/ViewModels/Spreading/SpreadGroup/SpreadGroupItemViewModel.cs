using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroup
{
    /// <summary>
    /// One spread group in the spread groups grid. The editable property names match
    /// SpreadGroupFields, so updates and pastes find them by field name.
    /// </summary>
    public class SpreadGroupItemViewModel : ValidatedModelBase, IIdentifiable
    {
        public SpreadGroupItemViewModel(SpreadGroupDto dto)
        {
            Id = dto.Id;
            UpdateFrom(dto);
        }

        /// <summary>
        /// Takes the group's values from the server's copy of it.
        /// </summary>
        public void UpdateFrom(SpreadGroupDto dto)
        {
            Name = dto.Name;
            Description = dto.Description;
            Unit = dto.Unit;
            AssignedDirectCostScheduleIds = dto.AssignedDirectCostScheduleIds ?? new List<Guid>();
        }

        public Guid Id { get; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// The direct cost schedule items nominated to this group.
        /// </summary>
        public List<Guid> AssignedDirectCostScheduleIds { get; private set; }
    }
}
