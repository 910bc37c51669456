/*
 * Scoped request that fixes, at construction, the cost estimate line, the matrix data model and
 * the matrix item it concerns. The constructor stores them without checking them for null.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices
{
    public class SetMatrixItemClientRequest : ScopedClientRequestBase
    {
        public SetMatrixItemClientRequest(Guid scopeId, ICostEstimateLine costEstimateLine, MatrixDataModel matrix, MatrixItemDataModel matrixItem)
            : base(scopeId)
        {
            CostEstimateLine = costEstimateLine;
            Matrix = matrix;
            MatrixItem = matrixItem;
        }

        /// <summary>
        /// CostEstimateLine and MatrixItem have private setters, so only this class can replace
        /// them. Matrix is get-only and can be set only in the constructor.
        /// </summary>
        public ICostEstimateLine CostEstimateLine { get; private set; }
        public MatrixDataModel Matrix { get; }
        public MatrixItemDataModel MatrixItem { get; private set; }
    }
}
