/*
 * Exception whose message is built by putting the given type name into a fixed format.
 */
using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Exceptions
{
    public class InvalidViewModelTypeException : Exception
    {
        private const string MessageFormat = "Current ViewModel is not of type '{0}'";

        public InvalidViewModelTypeException(string typeName) : base(MessageFormat.FormatWith(typeName))
        {
        }
    }
}
