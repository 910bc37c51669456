/*
 * Dispatches a check of any ICheck type through one generic call.
 */
using Calretec.ExpertEstimation.Domain.Checks;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface ICheckBroker
    {
        void Check<TCheck>(TCheck check) where TCheck : ICheck;
    }
}
