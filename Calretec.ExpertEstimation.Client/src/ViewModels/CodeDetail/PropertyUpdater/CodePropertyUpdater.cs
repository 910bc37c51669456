/*
 * Provides the shared item property updater for code view models whose fields are keyed by
 * CodeFields. It is built from Autofac-supplied update strategies, each created lazily and paired
 * with update metadata.
 */
using System.Collections.Generic;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.Infrastructure.PropertyUpdater;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.Dtos.Codes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.PropertyUpdater;

public sealed class CodePropertyUpdater: ItemPropertyUpdaterBase<CodeViewModel, CodeFields>, ICodePropertyUpdater
{
    /// <summary>
    /// All behaviour comes from the base class; the constructor only forwards the strategy list.
    /// </summary>
    public CodePropertyUpdater(IEnumerable<Meta<System.Lazy<IUpdateStrategy>, IUpdateMetadata>> updateStrategies) : base(updateStrategies)
    {
    }
}
