/*
 * Sealed matrix-not-found exception. Its message is a resource string formatted with the matrix id
 * first, then the project id, which is the reverse of the constructor's parameter order.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Properties;
using System;

namespace Calretec.ExpertEstimation.Exceptions.Matrices
{
    public sealed class MatrixNotFoundException : ExpertEstimationException
    {
        public MatrixNotFoundException(Guid projectId, Guid matrixId)
            : base(Properties.Resources.MatrixNotFoundExceptionFormattedMessage.FormatWith(matrixId, projectId))
        {
        }
    }
}
