/*
 * Holds an immutable copy of one cost estimate line taken from a CostEstimateLineDto. Every value
 * is read once in the constructor and exposed through get-only properties. A null DTO throws
 * ExpertEstimationException rather than producing an empty line.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Exceptions;

using CostEstimateLineDto = Calretec.ExpertEstimation.Dtos.CostEstimates.CostEstimateLineDto;
using System.Windows.Media;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public class CostEstimateLineDataModel : ICostEstimateLineDataModel
    {
        /// <summary>
        /// Takes one line DTO; CostEstimateDataModel calls it once for each line in its estimate
        /// DTO.
        /// </summary>
        public delegate CostEstimateLineDataModel Factory(CostEstimateLineDto lineDto);

        public CostEstimateLineDataModel(CostEstimateLineDto lineDto)
        {
            if (lineDto == null)
            {
                throw new ExpertEstimationException(
                    $"Cost Estimate Line Model must be built from an existing Estimate Line data source.");
            }

            Id = lineDto.Id;
            ResourceId = lineDto.ResourceId;
            LineNumber = lineDto.LineNumber;
            Name = lineDto.Name;
            Formula = lineDto.Formula;
            Tags = lineDto.Tags;
            Quantity = lineDto.Quantity;
            Production = lineDto.Production;
            Number = lineDto.Number;
            IsExcluded = lineDto.IsExcluded;
            IsBold = lineDto.IsBold;
            IsUnderlined = lineDto.IsUnderlined;
            IsItalics = lineDto.IsItalics;
            MatrixItemIdentifier = lineDto.MatrixItemIdentifier;
            Highlight = lineDto.Highlight;
            // Kept on the model, but the autosave conversion does not save it, so a line restored
            // from an autosave lacks it.
            ResourceUnit = lineDto.ResourceUnit;
        }

        public Guid Id { get; }

        /// <summary>
        /// A null ResourceId means the line has no resource; autosave then saves a null
        /// ResourceName.
        /// </summary>
        public Guid? ResourceId { get; }

        public int LineNumber { get; }

        public string Name { get; }

        public string Formula { get; }

        public string Tags { get; }

        public decimal? Quantity { get; }

        public decimal? Production { get; }

        public decimal? Number { get; }

        public bool IsExcluded { get; }

        public bool IsBold { get; }

        public bool IsUnderlined { get; }

        public bool IsItalics { get; }

        public string ResourceUnit { get; }
        
        public MatrixItemIdentifier MatrixItemIdentifier { get; }
        /// <summary>
        /// Null means no highlight; the autosave conversion stores it as a StorageColour through
        /// ToStorageColour.
        /// </summary>
        public Color? Highlight { get; }
    }
}
