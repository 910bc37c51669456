/*
 * Project-scoped fact that carries a pasted take-off set alongside the project id inherited from
 * ProjectRelatedFact.
 */
using Calretec.ExpertEstimation.Interfaces;
namespace Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;

using System;
using Interfaces;

public class TakeOffSetPasted : ProjectRelatedFact
{
    public TakeOffSetPasted(Guid projectId, ITakeOffSet takeOffSet) : base(projectId)
    {
        TakeOffSet = takeOffSet;
    }

    public ITakeOffSet TakeOffSet { get; set; }
}
