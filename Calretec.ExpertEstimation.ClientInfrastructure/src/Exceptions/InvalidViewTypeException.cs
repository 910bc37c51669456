/*
 * Exception whose message is built by putting the given type name into a fixed format.
 */
using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Exceptions
{
    public class InvalidViewTypeException : Exception
    {
        private const string MessageFormat = "Current view is not of type '{0}'";

        public InvalidViewTypeException(string typeName) : base(MessageFormat.FormatWith(typeName))
        {
        }
    }
}
