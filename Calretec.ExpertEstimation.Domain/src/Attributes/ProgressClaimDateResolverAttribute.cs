/*
 * Tags a class with the progress claim frequency it handles. It applies only to classes and, by
 * the AllowMultiple default, only once per class.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ProgressClaimDateResolverAttribute : Attribute
    {
        public ProgressClaimDateResolverAttribute(CashFlowScenarioProgressClaimFrequency frequency)
        {
            Frequency = frequency;
        }

        public CashFlowScenarioProgressClaimFrequency Frequency { get; set; }
    }
}
