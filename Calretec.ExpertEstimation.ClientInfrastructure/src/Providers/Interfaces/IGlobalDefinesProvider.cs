/*
 * Builds on IProjectModelDataProvider to expose global defines for one list Guid and int version,
 * an IsOutOfDate check, DefineTokenMetadataDto entries, and a reload of IsReferenced flags
 * returned as bools keyed by Guid.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IGlobalDefinesProvider : IProjectModelDataProvider
    {
        Guid GlobalDefinesListId { get; }
        int Version { get; }
        IEnumerable<IGlobalDefineDataModel> Defines { get; }

        bool IsOutOfDate();

        IEnumerable<DefineTokenMetadataDto> GetTokenMetadata();
        IDictionary<Guid, bool> ReloadIsReferencedValues();
    }
}
