/*
 * Holds spread allocation values as two nested maps, keyed first by overhead or hidden item Guid,
 * then by resource type, with nullable decimal amounts.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Spread
{
    public interface IDirectCostScheduleItemSpreadResultModel : IDataModel, IIdentifiable
    {
        Dictionary<Guid, Dictionary<ResourceType, decimal?>> SpreadAllocationValueByOverheadItemId { get; }

        Dictionary<Guid, Dictionary<ResourceType, decimal?>> SpreadAllocationValueByHiddenItemId { get; }
    }
}
