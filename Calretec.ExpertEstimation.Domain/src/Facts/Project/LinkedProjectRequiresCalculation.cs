/*
 * Asks for a linked project to be recalculated, identifying it only by the linked project's id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class LinkedProjectRequiresCalculation : IFact
    {
        public LinkedProjectRequiresCalculation(Guid linkedProjectId)
        {
            LinkedProjectId = linkedProjectId;
        }

        public Guid LinkedProjectId { get; private set; }
    }
}
