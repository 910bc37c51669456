/*
 * Describes a matrix attribute as a define token for function metadata, pairing it with a value
 * the caller supplies.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class ToFunctionMetadataDtoDomainService : DomainService, IToFunctionMetadataDtoDomainService
    {
        public DefineTokenMetadataDto ToDto(Entities.MatricesAggregate.MatrixEntity.MatrixAttributes.MatrixAttribute matrixAttribute, decimal value)
        {
            // A null attribute is rejected up front, before any of its members are read.
            if (matrixAttribute == null)
            {
                throw new ArgumentNullException(nameof(matrixAttribute));
            }
            // The token name is the attribute name with a leading #, so an attribute named Width
            // becomes #Width; Description is copied as is and Value comes from the argument, not
            // from the attribute.
            var dto = new DefineTokenMetadataDto
                      {
                          Name = $"#{matrixAttribute.Name}",
                          Description = matrixAttribute.Description,
                          Value = value,
                          DefineType = GetAttributeType(matrixAttribute.AttributeType),
                      };
            return dto;
        }

        /// <summary>
        /// Only the Input attribute type maps to MatrixInputAttribute; every other value, including
        /// types added later, falls back to TakeOff.
        /// </summary>
        private static DefineType GetAttributeType(MatrixAttributeType attributeType)
        {
            switch (attributeType)
            {
                case MatrixAttributeType.Input:
                    return DefineType.MatrixInputAttribute;
            }
            return DefineType.TakeOff;
        }
    }
}
