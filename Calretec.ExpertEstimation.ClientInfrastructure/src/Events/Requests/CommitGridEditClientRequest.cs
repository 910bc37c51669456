using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Commit (save) the line items from pop up edit views to the parent
    /// </summary>
    public class CommitGridEditClientRequest : ScopedClientRequestBase
    {
        public CommitGridEditClientRequest(Guid scopeId) : base(scopeId)
        {
            // Does not stop at the first handler, so every edit view in the scope can commit.
            StopsOnceHandled = false;
        }
    }
}
