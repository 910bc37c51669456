/*
 * Exception with one fixed message, raised when a cost estimate object is not an
 * IUpdatableCostEstimate; its constructor takes no arguments.
 */
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostEstimates
{
    public class CostEstimateIsNotUpdateableException : Exception
    {
        private const string MessageTemplate = "Cost Estimate object is not of type IUpdatableCostEstimate";

        public CostEstimateIsNotUpdateableException() : base(MessageTemplate) { }
    }
}
