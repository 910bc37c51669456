/*
 * Empty abstract base that gives check handlers the ICarryOutChecks interface without adding any
 * members.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers
{
   public abstract class CheckHandlerBase : ICarryOutChecks { }
}
