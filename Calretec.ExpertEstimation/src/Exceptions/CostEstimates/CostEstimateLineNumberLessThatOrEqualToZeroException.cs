/*
 * ArgumentException for a cost estimate line number of zero or below. The bad number fills {0} of
 * the message, so -1 yields "(Line Number was -1)", and fieldName becomes the exception's
 * ParamName.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostEstimates
{
    public class CostEstimateLineNumberLessThatOrEqualToZeroException : ArgumentException
    {
        private const string MessageTemplate = "Cost Estimate Line Numbers must be larger than zero. (Line Number was {0})";
        public CostEstimateLineNumberLessThatOrEqualToZeroException(int lineNumber, string fieldName)
            : base(MessageTemplate.FormatWith(lineNumber), fieldName) { }
    }
}
