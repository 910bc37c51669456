/*
 * Sheet that exposes its metric calculation lines as an enumerable.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IMetricCalculationSheet : IGetPersisted
    {
        IEnumerable<IMetricCalculationSheetLine> Lines { get; }
    }
}
