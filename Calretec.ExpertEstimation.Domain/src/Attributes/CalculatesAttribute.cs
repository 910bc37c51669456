/*
 * Tags a class with a ScheduledCalculationType. Because AllowMultiple is true, one class can be
 * marked for several calculation types by repeating the attribute.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CalculatesAttribute : Attribute
    {
        public CalculatesAttribute(ScheduledCalculationType scheduledCalculationType)
        {
            ScheduledCalculationType = scheduledCalculationType;
        }

        public ScheduledCalculationType ScheduledCalculationType { get; set; }
    }
}
