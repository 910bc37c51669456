/*
 * Holds a matrix item attribute's editable name and decimal value under a fixed Guid, built either
 * from an id alone or from a matching transfer object.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixItemAttributeDataModel
    {
        /// <summary>
        /// Name stays null and Value zero until assigned.
        /// </summary>
        public MatrixItemAttributeDataModel(Guid id)
        {
            Id = id;
        }

        public MatrixItemAttributeDataModel(MatrixItemAttributeDto matrixItemAttributeDto)
        {
            Id = matrixItemAttributeDto.Id;
            Name = matrixItemAttributeDto.Name;
            Value = matrixItemAttributeDto.Value;
        }

        /// <summary>
        /// Read-only, so the identity cannot change after construction.
        /// </summary>
        public Guid Id { get; }
        public string Name { get; set; }
        public decimal Value { get; set; }
    }
}
