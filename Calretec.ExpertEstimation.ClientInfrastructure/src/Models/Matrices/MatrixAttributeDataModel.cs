/*
 * Holds one matrix attribute on the client. It is either created fresh for a given matrix or
 * copied from a metadata DTO. Id and MatrixId are fixed at construction, while name, description,
 * type and sort order stay editable.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Matrices
{
    public class MatrixAttributeDataModel
    {
        public MatrixAttributeDataModel(Guid matrixId)
        {
            // A new attribute gets a fresh Guid; Name and Description start null, and
            // AttributeType and SortOrder keep their type defaults until set.
            Id = Guid.NewGuid();
            MatrixId = matrixId;
        }

        public MatrixAttributeDataModel(MatrixAttributeMetadataDto dto)
        {
            Id = dto.Id;
            MatrixId = dto.MatrixId;
            Name = dto.Name;
            Description = dto.Description;
            AttributeType = dto.AttributeType;
            SortOrder = dto.SortOrder;
        }

        public Guid Id { get; }

        public Guid MatrixId { get; }

        public string Name { set; get; }

        public string Description { set; get; }

        public MatrixAttributeType AttributeType { set; get; }

        public int SortOrder { get; set; }
    }
}
