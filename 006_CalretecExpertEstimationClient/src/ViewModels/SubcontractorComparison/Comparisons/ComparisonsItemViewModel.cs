using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.Comparisons
{
    /// <summary>
    /// One subcontractor comparison as a row of the comparisons grid.
    /// </summary>
    public class ComparisonsItemViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public ComparisonsItemViewModel(SubcontractorComparisonDataModel model)
        {
            Model = model;
        }

        public SubcontractorComparisonDataModel Model { get; }

        public Guid Id => Model.Id;
    }
}
