/*
 * Builds on IProjectModelDataProvider to expose tags as an enumerable of strings.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface ITagsProvider : IProjectModelDataProvider
    {
        IEnumerable<string> Tags { get; }
    }
}
