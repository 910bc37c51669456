/*
 * Exposes a collection of managed defines and two update overloads, one taking DTOs and the other
 * taking domain models.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.Interfaces.CostEstimate
{
    public interface IManagedDefinesDomainModel
    {
        IEnumerable<IManagedDefineDomainModel> Defines { get; }

        void UpdateManagedDefines(List<ManagedDefineDto> defines);
        void UpdateManagedDefines(List<IManagedDefineDomainModel> defines);
    }
}
