/*
 * Scoped request whose LineNumberById dictionary, mapping Guid to int, is null after construction
 * until something assigns one.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostSchedule
{
    public class CostScheduleLineNumbersByIdClientRequest : ScopedClientRequestBase
    {
        public CostScheduleLineNumbersByIdClientRequest(Guid scopeId) : base(scopeId) {}


        public IDictionary<Guid, int> LineNumberById { get; set; }
    }
}
