/*
 * Scoped request answered with a map from a string key to a visibility flag.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetGridMetadataClientRequest : ScopedClientRequestBase
    {
        public GetGridMetadataClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public IDictionary<string, bool> ColumnVisibility { get; set; }
    }
}
