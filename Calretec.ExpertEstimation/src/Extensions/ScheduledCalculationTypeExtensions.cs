using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Extensions
{
    public static class ScheduledCalculationTypeExtensions
    {
        /// <summary>
        /// Gets the progress percentage(as a whole number) of the progress this function represents combined with the others in the enum.
        /// </summary>
        /// <param name="calculationType">The calculation type to calculate progress for</param>
        /// <returns>a percentage represented as a whole number(a number between 0-100) </returns>
        public static int CalculateProgress(this ScheduledCalculationType calculationType)
        {
            // Progress is the value before this one divided by the largest enum value, so the enum
            // values are read as cumulative progress points.
            var vals = new List<int>( Enum.GetValues(typeof(ScheduledCalculationType)).Cast<int>()); 
            var total = vals.Max();
            var index = vals.IndexOf((int)calculationType);
            // The first enum value has no value before it, so its progress is 0.
            return index <= 0 ? 0 : (int)(((decimal)vals[index - 1] / total) * 100);
        }
    }
}
