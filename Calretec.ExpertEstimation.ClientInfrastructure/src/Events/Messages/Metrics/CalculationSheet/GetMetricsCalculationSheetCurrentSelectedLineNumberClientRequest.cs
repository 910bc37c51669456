/*
 * Scoped request that takes only scopeId at construction. SelectedLineNumber starts as null and
 * has a public setter, so it can be written after the request is created.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet
{
    public class GetMetricsCalculationSheetCurrentSelectedLineNumberClientRequest : ScopedClientRequestBase
    {
        public int? SelectedLineNumber { get; set; }

        public GetMetricsCalculationSheetCurrentSelectedLineNumberClientRequest(Guid scopeId) : base(scopeId)
        {
        }
    }
}
