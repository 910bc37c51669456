/*
 * Scoped request answered with a read-only collection of line numbers, null until set.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetCurrentLineNumbersClientRequest : ScopedClientRequestBase
    {
        public GetCurrentLineNumbersClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public IReadOnlyCollection<int> LineNumbers { get; set; }
    }
}
