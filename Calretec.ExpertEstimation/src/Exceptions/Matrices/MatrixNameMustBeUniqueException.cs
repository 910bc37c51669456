/*
 * Exception raised when a matrix name is already used by another matrix. The name appears between
 * single quotes in the fixed message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.Matrices
{
    public class MatrixNameMustBeUniqueException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "The Matrix Name '{0}' is already in use by another Matrix.";

        public MatrixNameMustBeUniqueException(string matrixName) : base(MessageTemplate.FormatWith(matrixName)) { }
    }
}
