/*
 * Loads function metadata for one calculation sheet id and carries a lock scope.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IMetricCalculationFunctionMetadataProvider : IFunctionMetadataProvider, IHaveLockScope
    {
        void LoadMetadata(Guid calculationSheetId);
    }
}
