/*
 * Contract for check handlers; contravariant T lets a handler for a base check accept derived
 * checks.
 */
namespace Calretec.ExpertEstimation.Domain
{
    public interface ICarryOutChecks<in T> : ICarryOutChecks where T : Checks.ICheck
    {
        void Check(T check);
    }
}
