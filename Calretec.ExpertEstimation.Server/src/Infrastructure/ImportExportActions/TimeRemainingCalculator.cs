/*
 * Turns progress through a run of projects into a readable remaining-time string. It works either
 * from the total elapsed time or from a shared list of per-project durations in milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Server.Infrastructure.ImportExportActions
{
    public static class TimeRemainingCalculator
    {
        private const string StillCalculating = "Calculating ... ";
        private const string AlmostDone = "Almost done!";

        public static string GenerateRemainingTimeProgress(int projectIndex, int projectCount, TimeSpan elapsedTime)
        {
            if (projectIndex < 10)
                return StillCalculating;

            // The arithmetic is done in integer ticks. For example, 20 of 100 projects done in 40
            // s gives 2 s each times 80 left, which is 160 s. Once projectIndex reaches
            // projectCount the result is 0, so "Almost done!" is returned.
            var ticksRemaining = (elapsedTime.Ticks / projectIndex) * (projectCount - projectIndex);
            if (ticksRemaining <= 0)
                return AlmostDone;

            return new TimeSpan(ticksRemaining).ToVerboseString();
        }

        public static string GenerateRemainingTimeProgress(int projectIndex, int projectCount, List<double> projectTimeTaken)
        {

            if (projectIndex < 10)
                return StillCalculating;

            double averageProjectTimeTaken;
            // The lock guards the average only against writers that lock the same list object.
            lock (projectTimeTaken)
            {
                if (projectTimeTaken.Count == 0)
                    return StillCalculating;
                averageProjectTimeTaken = projectTimeTaken.Average(); 
            }
            
            var remainingTimeMs = averageProjectTimeTaken * (projectCount - projectIndex);
            // Anything up to ten seconds counts as almost done. For example, a 500 ms average with
            // 15 projects left gives 7,500 ms.
            if (remainingTimeMs <= 10_000)
                return AlmostDone;

            return TimeSpan.FromMilliseconds(remainingTimeMs).ToVerboseString();
        }
    }
}
