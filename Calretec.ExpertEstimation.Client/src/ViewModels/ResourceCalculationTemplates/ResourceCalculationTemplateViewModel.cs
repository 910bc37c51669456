/*
 * Copies a template transfer object's id, name and description into a bindable row whose id is
 * fixed while its name and description stay settable.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates
{
    /// <summary>
    /// One resource calculation template of the project. Property names match
    /// ResourceCalculationTemplateFields.
    /// </summary>
    public class ResourceCalculationTemplateViewModel : ValidatedModelBase, IIdentifiable
    {
        public ResourceCalculationTemplateViewModel(ResourceCalculationTemplateDto dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            Description = dto.Description;
        }

        /// <summary>
        /// Only the constructor sets the id, so a row keeps the identity it was read with.
        /// </summary>
        public Guid Id { get; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
