/*
 * Closes the generic item property updater over direct cost schedule row view models and their
 * field enum, and passes it the strategies it is built with.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.PropertyUpdater;
using Calretec.ExpertEstimation.Dtos.CostSchedules;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.PropertyUpdater
{
    /// <summary>
    /// Closes the generic updater over direct cost schedule rows and DirectCostScheduleItemFields.
    /// </summary>
    public sealed class DirectCostScheduleItemPropertyUpdater : ItemPropertyUpdaterBase<DirectCostScheduleItemViewModel, DirectCostScheduleItemFields>, IDirectCostScheduleItemPropertyUpdater
    {
        /// <summary>
        /// Each strategy is wrapped in Lazy, so it is created only when first used.
        /// </summary>
        public DirectCostScheduleItemPropertyUpdater(IEnumerable<Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies)
            : base(updateStrategies)
        {
        }
    }
}
