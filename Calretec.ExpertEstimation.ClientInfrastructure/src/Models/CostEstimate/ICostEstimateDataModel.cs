/*
 * Exposes a cost estimate's own id and parent id, the parent's code with nullable quantity and
 * duration, a CostEstimateCalculationMode, the estimate's lines as an enumerable, and its managed
 * defines model.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ManagedDefines;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public interface ICostEstimateDataModel : IDataModel
    {
        Guid ParentId { get; }
        Guid Id { get; }
        
        string ParentCode { get; }

        decimal? ParentQuantity { get; }
        decimal? ParentDuration { get; }
        CostEstimateCalculationMode Mode { get; }
        IEnumerable<ICostEstimateLineDataModel> Lines { get; }
        IManagedDefinesDataModel ManagedDefines { get; }
    }
}
