/*
 * Contract for fact handlers; contravariant T lets a handler for a base fact accept derived facts.
 */
using Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain
{
    public interface IHandle<in T> : IHandleFacts where T : IFact
    {
        void Handle(T fact);
    }
}
