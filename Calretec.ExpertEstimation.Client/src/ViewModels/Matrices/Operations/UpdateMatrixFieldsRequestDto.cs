using System;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations
{
    /// <summary>
    /// The changed fields of one matrix, as the matrices update builder collects them (Field holds
    /// the flags of the fields set). UpdateMatrixFieldsOperation turns it into the per-field
    /// server requests.
    /// </summary>
    public class UpdateMatrixFieldsRequestDto
    {
        public Guid Id { get; set; }

        public MatrixFields Field { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public decimal DefaultQuantity { get; set; }
    }
}
