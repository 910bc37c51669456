using System;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonFactors
{
    /// <summary>
    /// One row of the carbon factors grid, taken from a factor of the project (the grid's columns
    /// are FactorName, Description, Unit and Grouping).
    /// </summary>
    public class CarbonFactorViewModel : ValidatedModelBase, IIdentifiable
    {
        public CarbonFactorViewModel(ICarbonFactor factor)
        {
            Id = factor.Id;
            FactorName = factor.Name;
            Description = factor.Description;
            Unit = factor.Unit;
            Grouping = factor.Grouping;
        }

        public Guid Id { get; }

        public string FactorName { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public string Grouping { get; set; }
    }
}
