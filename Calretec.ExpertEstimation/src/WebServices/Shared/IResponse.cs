/*
 * Extends IRequestResponse with a read-only success flag for service responses.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
    public interface IResponse : IRequestResponse
    {
        bool Success { get; }
    }
}
