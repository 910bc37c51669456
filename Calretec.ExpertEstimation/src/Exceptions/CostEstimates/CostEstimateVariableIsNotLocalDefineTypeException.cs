/*
 * Exception for a variable of the wrong kind. The expected type shown is always the literal
 * "LocalVariable"; only the found type name comes from the caller.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostEstimates
{
    public class CostEstimateVariableIsNotLocalDefineTypeException : Exception
    {
        private const string MessageTemplate = "Expected Local Variable to be of type {0} but was {1}";

        public CostEstimateVariableIsNotLocalDefineTypeException(string foundTypeName)
            : base(MessageTemplate.FormatWith("LocalVariable", foundTypeName)) { }
    }
}
