/*
 * Project fact that lists the names of the defines that changed after a calculation.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffDefines
{
    public class TakeOffDefinesCalculated : ProjectRelatedFact
    {
        /// <summary>
        /// This is the caller's list instance. Changes made through this reference after
        /// construction are visible to every holder of the fact.
        /// </summary>
        public List<string> ModifiedDefines { get; set; }

        public TakeOffDefinesCalculated(Guid projectId, List<string> modifiedDefines) : base(projectId)
        {
            ModifiedDefines = modifiedDefines;
        }
    }
}
