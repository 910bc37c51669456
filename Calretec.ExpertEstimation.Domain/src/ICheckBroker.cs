/*
 * Accepts a check of any ICheck type through one generic Check method.
 */
using Calretec.ExpertEstimation.Domain.Checks;

namespace Calretec.ExpertEstimation.Domain
{
    public interface ICheckBroker
    {
        void Check<TCheck>(TCheck check) where TCheck : ICheck;
    }
}
