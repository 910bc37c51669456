/*
 * Raises a fact of any IFact type through one generic Raise method.
 */
using Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain
{
    public interface IFactBroker
    {
        void Raise<TFact>(TFact fact) where TFact : IFact;
    }
}
