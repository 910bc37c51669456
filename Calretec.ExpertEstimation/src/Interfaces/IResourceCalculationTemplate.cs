namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate;

    /// <summary>
    /// Resource calculation template interface.
    /// </summary>
    public interface IResourceCalculationTemplate : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the name of the resource calculation template.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description of the resource calculation template.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="name">The name of the template.</param>
        void SetName(Guid projectId, string name);

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="description">The description.</param>
        void SetDescription(Guid projectId, string description);

        /// <summary>
        /// Gets the calculation sheet associated to the resource calculation template.
        /// </summary>
        IUpdatableResourceCalculationSheet CalculationSheet { get; }

        /// <summary>
        /// Gets the update calendar associated to the resource calculation template.
        /// </summary>
        IUpdateableTemplateCalendar TemplateCalendar { get; }

        /// <summary>
        /// Gets the collections of penaly rate classifications.
        /// </summary>
        IPenaltyRateClassificationList PenaltyRateClassificationList { get; }

        /// <summary>
        /// Resets the <see cref="IUpdatableResourceCalculationSheet"/> using the <see cref="LineDto"/>.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="lines">The collection of <see cref="LineDto"/>.</param>
        void ResetCalculationSheet(Guid projectId, ICollection<LineDto> lines);

        /// <summary>
        /// Resets the <see cref="IUpdateableTemplateCalendar"/> using the <see cref="TemplateCalendarLineRequestDto"/>.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="lines">The collection of <see cref="TemplateCalendarLineRequestDto"/>.</param>
        void ResetTemplateCalendar(Guid projectId, ICollection<TemplateCalendarLineRequestDto> lines);

        /// <summary>
        /// Adds the collecion of <see cref="IPenaltyRateClassification"/>.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="newClassificationDtos">The collection of <see cref="PenaltyRateClassificationMetadataDto"/>.</param>
        void AddClassifications(Guid projectId, PenaltyRateClassificationMetadataDto[] newClassificationDtos);

        /// <summary>
        /// Removes the collection of <see cref="IPenaltyRateClassification"/>.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="classificationsToRemove">The collection of <see cref="IPenaltyRateClassification"/>.</param>
        void RemoveClassifications(Guid projectId, IPenaltyRateClassification[] classificationsToRemove);
    }
}
