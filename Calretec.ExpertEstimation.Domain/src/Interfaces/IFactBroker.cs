/*
 * Raises a fact of any IFact type through one generic call.
 */
using Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IFactBroker
    {
        void Raise<TFact>(TFact fact) where TFact : IFact;
    }
}
