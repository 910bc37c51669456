/*
 * Project data provider that exposes the project's suppliers as a sequence of strings.
 */
#nullable enable

using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface ISuppliersProvider : IProjectModelDataProvider
    {
        IEnumerable<string> Suppliers { get; }
    }
}
