/*
 * Sealed exception for a matrix cost estimate template that cannot be found. Its message is a
 * project resource string formatted with the matrix id first and the template id second.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Properties;
using System;

namespace Calretec.ExpertEstimation.Exceptions.Matrices
{
    public sealed class MatrixCostEstimateTemplateNotFoundException : ExpertEstimationException
    {
        public MatrixCostEstimateTemplateNotFoundException(Guid matrixId, Guid matrixCostEstimateTemplateId)
            : base(Properties.Resources.MatrixCostEstimateTemplateNotFoundExceptionFormattedMessage.FormatWith(matrixId, matrixCostEstimateTemplateId))
        {
        }
    }
}
