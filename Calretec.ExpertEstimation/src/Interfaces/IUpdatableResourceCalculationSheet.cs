/*
 * Editing contract for a resource calculation sheet. Lines are appended, inserted with an id and
 * number chosen by the caller, or removed by number, and managed defines are updated from a DTO
 * list.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IUpdatableResourceCalculationSheet : IResourceCalculationSheet, IGetPersisted
    {
        IResourceCalculationSheetLine AddLine();
        IResourceCalculationSheetLine InsertLine(System.Guid lineId, int lineNumber, string description, decimal? value, string formula);
        void RemoveLine(int lineNumber);
        void RemoveAllLines();
        void UpdateManagedDefines(ManagedDefineListDto defines);
    }
}
