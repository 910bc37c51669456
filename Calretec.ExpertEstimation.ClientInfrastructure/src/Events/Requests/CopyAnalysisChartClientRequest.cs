/*
 * Scoped request with no payload; only its type and scope id identify it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class CopyAnalysisChartClientRequest : ScopedClientRequestBase
    {
        public CopyAnalysisChartClientRequest(Guid scopeId) : base(scopeId)
        {
        }
    }
}
