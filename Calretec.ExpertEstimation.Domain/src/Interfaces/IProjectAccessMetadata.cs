/*
 * Project id and name plus flags for read-only access, whether a password is set, and archived
 * state.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IProjectAccessMetadata : IHaveIdAndName
    {
        bool AllowReadOnlyAccess { get; }
        bool HasPassword { get; }
        bool IsArchived { get; }
    }
}
