using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates
{
    /// <summary>
    /// One cost estimate template of a matrix (a row of the templates list, or a choice when a
    /// matrix item is added).
    /// </summary>
    public class CostEstimateTemplateViewModel : PropertyChangedBaseEx, IIdentifiable
    {
        public CostEstimateTemplateViewModel(MatrixCostEstimateTemplateDataModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MatrixCostEstimateTemplateDataModel Model { get; }

        public Guid Id => Model.Id;

        public Guid MatrixId => Model.MatrixId;

        public string Name => Model.Name;

        public decimal Quantity => Model.Quantity;

        public CostEstimateCalculationMode CostEstimateMode => Model.CostEstimateMode;
    }
}
