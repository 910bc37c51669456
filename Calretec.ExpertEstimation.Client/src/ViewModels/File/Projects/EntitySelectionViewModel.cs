using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    /// <summary>
    /// One choice in an export option list (a code set, a user-defined column, ...). A null Id is
    /// the "none" choice.
    /// </summary>
    public class EntitySelectionViewModel : PropertyChangedBaseEx
    {
        public EntitySelectionViewModel(EntitySelectionDto dto) : this(dto.Id, dto.Description)
        {
        }

        public EntitySelectionViewModel(Guid? id, string description)
        {
            Id = id;
            Description = description;
        }

        public Guid? Id { get; }

        public string Description { get; }
    }
}
