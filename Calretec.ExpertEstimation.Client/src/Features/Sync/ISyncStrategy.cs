/*
 * Applies untyped sync data under the given lock scope.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.Sync
{
    public interface ISyncStrategy
    {
        void Execute(Guid lockScope, object syncData);
    }
}
