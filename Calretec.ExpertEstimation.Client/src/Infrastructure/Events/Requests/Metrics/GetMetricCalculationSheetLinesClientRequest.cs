/*
 * Request types for metric calculation sheet lines, each scoped by a lock scope id.
 * CreateLineClientRequest fixes a line number and an optional line DTO at construction, and it
 * leaves a settable slot for a line view model. PasteLineClientRequest inherits everything and
 * differs only in its type. The third type carries a settable collection of line view models,
 * which is null until assigned.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.WebServices.Metrics;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Metrics
{
    public class CreateLineClientRequest : ScopedClientRequestBase
    {
        /// <summary>
        /// lineDto defaults to null, so a request can name just the line number.
        /// </summary>
        public CreateLineClientRequest(Guid lockScope, int forLineNumber, MetricCalculationSheetLineDto lineDto = null) : base(lockScope)
        {
            ForLineNumber = forLineNumber;
            LineDto = lineDto;
        }

        public int ForLineNumber { get; private set; }
        public MetricCalculationSheetLineDto LineDto { get; private set; }

        public MetricCalculationSheetLineViewModel MetricCalculationSheetLineViewModel { get; set; }
    }

    /// <summary>
    /// Same constructor and members as its base, so only a type check can tell a paste from a
    /// create.
    /// </summary>
    public class PasteLineClientRequest : CreateLineClientRequest
    {
        public PasteLineClientRequest(Guid lockScope, int forLineNumber, MetricCalculationSheetLineDto lineDto = null) : base(lockScope, forLineNumber, lineDto)
        {
        }
    }

    public class GetMetricCalculationSheetLinesClientRequest : ScopedClientRequestBase
    {
        public GetMetricCalculationSheetLinesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public BindableCollectionEx<MetricCalculationSheetLineViewModel> Items { get; set; }
    }
}
