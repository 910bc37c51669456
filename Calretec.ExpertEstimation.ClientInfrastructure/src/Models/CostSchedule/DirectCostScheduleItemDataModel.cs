/*
 * Adds the matrix item link, provisional sum and hidden flag to the shared cost schedule item
 * model, taking them and allocation values from the entity DTO. Result updates pass through to the
 * base class's UpdateModelWithItemResult.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule
{
    public class DirectCostScheduleItemDataModel : CostScheduleItemDataModel, IHaveAMatrixItem, IHaveAMatrixIdentifier
    {
        public delegate DirectCostScheduleItemDataModel Factory(DirectCostScheduleItemEntityDto entityDto);

        public DirectCostScheduleItemDataModel(DirectCostScheduleItemEntityDto entityDto) : base(entityDto)
        {
            ProvisionalSum = entityDto.ProvisionalSum;
            MatrixItemIdentifier = entityDto.MatrixItemIdentifier;
            IsHidden = entityDto.IsHidden;

            ItemWeighting = entityDto.ItemWeighting;
            TotalPercentageAllocated = entityDto.TotalPercentageAllocated;
            DirectCostScheduleAllocations = entityDto.DirectCostScheduleAllocations;
        }
        
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        /// <summary>
        /// Reads MatrixItemIdentifier without a null check, so reading this property throws
        /// NullReferenceException when no identifier is set.
        /// </summary>
        public string MatrixItemIdentifierDescription => MatrixItemIdentifier.MatrixItemName;

        public decimal? ProvisionalSum { get; set; }

        /// <summary>
        /// True when the item is excluded from the project, is in text-only mode, is rate-only, or
        /// is in standard mode with state Check or Finished. For example, a standard item in Check
        /// state is read-only, while the same item in any state other than Check or Finished is
        /// not, unless one of the other conditions holds.
        /// </summary>
        public bool IsProvisionalSumReadOnly => ExcludedFromProject || Mode == CostScheduleItemMode.TextOnly || ItemType == CostScheduleItemType.RateOnly || (Mode == CostScheduleItemMode.Standard && (ItemState == CostScheduleItemState.Check || ItemState == CostScheduleItemState.Finished));

        public bool IsHidden { get; set; }

        /// <summary>
        /// Gives the base result update a type checked to direct item results.
        /// </summary>
        public void UpdateItemResult(DirectCostScheduleItemResultDto resultDto, IDictionary<Guid, ResourceType> resourceTypeByResourceId)
        {
            UpdateModelWithItemResult(resultDto, resourceTypeByResourceId);
        }
    }
}
