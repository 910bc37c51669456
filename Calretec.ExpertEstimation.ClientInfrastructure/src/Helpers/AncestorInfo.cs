/*
 * Holds a list of cost schedule items together with a depth number, both set once in the
 * constructor and never changed.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public sealed class AncestorInfo
{
    public IReadOnlyList<ICostScheduleItemDataModel> Parents { get; }
    public int Depth { get; }

    public AncestorInfo(IReadOnlyList<ICostScheduleItemDataModel> parents, int depth)
    {
        Parents = parents;
        Depth = depth;
    }
}
