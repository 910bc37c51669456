using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.MatrixTemplateCodeAllocation
{
    /// <summary>
    /// One cost estimate template of a matrix as a row of the matrix template code allocation screen.
    /// </summary>
    public class MatrixTemplateForAllocationViewModel : MatrixForAllocationViewModelBase
    {
        public MatrixTemplateForAllocationViewModel(MatrixDataModel matrix, MatrixCostEstimateTemplateDataModel template)
        {
            Matrix = matrix;
            Template = template;
        }

        public MatrixDataModel Matrix { get; }

        public MatrixCostEstimateTemplateDataModel Template { get; }

        public override Guid Id => Template.Id;

        public override string Name => Template.Name;

        public override string MatrixName => Matrix.MatrixName;
    }
}
