/*
 * Collection of managed defines, updated in one call from a sequence of ManagedDefineDto objects.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Spreadsheets;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IManagedDefines
    {
        IEnumerable<IManagedDefine> Defines { get; }
        void UpdateManagedDefines(IEnumerable<ManagedDefineDto> defines);
    }
}
