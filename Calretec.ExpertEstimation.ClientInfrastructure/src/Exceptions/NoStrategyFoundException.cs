/*
 * Exception whose message combines a strategy name and a class name, in that order.
 */
using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Exceptions
{
    public sealed class NoStrategyFoundException : Exception
    {
        private const string MessageFormat = " Unable Find '{0}' strategy in '{1}'";

        public NoStrategyFoundException(string strategy, string className)
            : base(MessageFormat.FormatWith(strategy, className))
        {
        }
    }
}
