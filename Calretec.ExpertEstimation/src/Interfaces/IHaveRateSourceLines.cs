/*
 * Identifiable, named rate source that holds its lines as rate source field entries.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveRateSourceLines : IIdentifiable
    {
        string Name { get; }
        IEnumerable<IHaveRateSourceFields> Lines { get; }
    }
}
