/*
 * Client-side copy of one matrix define: a named decimal value with a description and sort order,
 * tied to its matrix by MatrixId. It can be built from a DTO or from only the matrix id and filled
 * in later.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixDefineDataModel
    {
        public MatrixDefineDataModel(MatrixDefineDto dto)
        {
            MatrixId = dto.MatrixId;
            Name = dto.Name;
            Description = dto.Description;
            Value = dto.Value;
            SortOrder = dto.SortOrder;
        }

        /// <summary>
        /// Name stays null until set, and MatrixDataModel matches defines by Name.
        /// </summary>
        public MatrixDefineDataModel(Guid matrixId)
        {
            MatrixId = matrixId;
        }

        public Guid MatrixId { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal Value { get; set; }
        public int SortOrder { get; set; }
    }
}
