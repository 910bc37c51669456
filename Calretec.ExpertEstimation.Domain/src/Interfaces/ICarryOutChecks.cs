/*
 * Contravariant in T, so a checker for a base check type also accepts derived checks.
 */
using Calretec.ExpertEstimation.Domain.Checks;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface ICarryOutChecks<in T> : ICarryOutChecks
        where T: ICheck
    {
        void Check(T check);
    }
}
