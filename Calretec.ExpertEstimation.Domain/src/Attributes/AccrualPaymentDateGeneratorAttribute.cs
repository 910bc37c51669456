/*
 * Tags a class with one AccrualType. AllowMultiple defaults to false, so a class carries at most
 * one.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class AccrualPaymentDateGeneratorAttribute : Attribute
    {
        public AccrualPaymentDateGeneratorAttribute(AccrualType accrualType)
        {
            AccrualType = accrualType;
        }

        public AccrualType AccrualType { get; set; }
    }
}
