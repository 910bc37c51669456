/*
 * Loads function metadata for one calculation sheet id together with an IManagedDefines instance,
 * and carries a lock scope.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IResourceCalculationFunctionMetadataProvider : IFunctionMetadataProvider, IHaveLockScope
    {
        void LoadMetadata(Guid calculationSheetId, IManagedDefines managedDefines);
    }
}
