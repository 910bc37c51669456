/*
 * Copies the id, name and description of a subcontractor comparison data model into a selectable
 * list entry, taking the values once at construction.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.GoToSubcontractorComparison
{
    public class SelectSubcontractorComparisonItemViewModel
    {
        public SelectSubcontractorComparisonItemViewModel(SubcontractorComparisonDataModel model)
        {
            Id = model.Id;
            Name = model.Name;
            Description = model.Description;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
