/*
 * Two sealed messages with the same shape, a lock scope and a MetricResultType: one for a changed
 * result type selection and one for an initialized result type. Both derive from ClientMessageBase
 * rather than the scoped base and keep the lock scope in their own readonly public field.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Enums.Metrics;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics.CalculationSheet
{
    public sealed class MetricCalculationSheetResultTypeSelectionChangedClientMessage : ClientMessageBase
    {
        public readonly Guid LockScope;

        public readonly MetricResultType ResultType;

        public MetricCalculationSheetResultTypeSelectionChangedClientMessage(Guid lockScope, MetricResultType resultType)
        {
            LockScope = lockScope;
            ResultType = resultType;
        }
    }

    public sealed class MetricCalculationSheetResultTypeInitializedClientMessage : ClientMessageBase
    {
        public readonly Guid LockScope;

        public readonly MetricResultType ResultType;

        public MetricCalculationSheetResultTypeInitializedClientMessage(Guid lockScope, MetricResultType resultType)
        {
            LockScope = lockScope;
            ResultType = resultType;
        }
    }
}
