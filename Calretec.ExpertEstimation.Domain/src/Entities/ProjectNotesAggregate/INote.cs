/*
 * Persistable note whose content is raw bytes; SetContent takes new bytes and returns a bool.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ProjectNotesAggregate
{
    public interface INote : IGetPersisted
    {
        byte[] Content { get; }

        bool SetContent(byte[] note);
        
    }
}
