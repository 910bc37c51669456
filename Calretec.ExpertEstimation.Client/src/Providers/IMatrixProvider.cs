/*
 * Project data provider for matrices. It offers lookups by matrix id or by MatrixItemIdentifier,
 * take-off reference names, and template usages. Calculation results come back keyed by string.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface IMatrixProvider : IProjectModelDataProvider
    {
        /// <summary>
        /// The TryGet methods follow the try pattern: they return whether the item was found and
        /// put the result in the out parameter.
        /// </summary>
        bool TryGetMatrix(Guid matrixId, out MatrixDataModel matrixDataModel);
        bool TryGetMatrix(MatrixItemIdentifier identifier, out MatrixDataModel matrixDataModel);
        bool TryGetMatrixItem(MatrixItemIdentifier identifier, out MatrixItemDataModel matrixDataModel);
        IEnumerable<MatrixDataModel> GetAllMatrices();
        /// <summary>
        /// Take-off reference names can be requested from matrix view models or from matrix item
        /// identifiers, and both overloads return a string array.
        /// </summary>
        string[] GetTakeOffReferenceNames(IEnumerable<MatrixViewModel> matrices);
        string[] GetTakeOffReferenceNames(IEnumerable<MatrixItemIdentifier> matrixItemIdentifiers);
        /// <summary>
        /// Template usages are looked up by the template matrix id together with the template id.
        /// </summary>
        MatrixCostEstimateTemplateUsagesDto GetMatrixCostEstimateTemplateUsages(Guid templateMatrixId, Guid templateId);

        Dictionary<string, IMatrixCalculationResult> GetMatrixResults();
    }
}
