/*
 * Contravariant in T, so a handler for a base fact also accepts derived facts.
 */
using Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IHandle<in T> : IHandleFacts where T: IFact
    {
        void Handle(T fact);
    }
}
