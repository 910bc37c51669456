/*
 * Scoped request answered with a read-only collection of ICellInformation items, null until a
 * responder sets it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Behaviours;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetGridViewSelectedCellRequest : ScopedClientRequestBase
    {
        public GetGridViewSelectedCellRequest(Guid scopeId) : base(scopeId)
        {
        }

        public IReadOnlyCollection<ICellInformation> SelectedCells { get; set; }
    }
}
