/*
 * Builds a read-only cost estimate model from a CostEstimateDto. It copies the parent and mode
 * values and creates child models through injected factories: the line factory is called once for
 * each DTO line, and the managed-defines factory once with the DTO's ManagedDefines. A null DTO
 * throws ExpertEstimationException.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate
{
    public class CostEstimateDataModel : ICostEstimateDataModel
    {
        /// <summary>
        /// Takes only the DTO, so callers supply the data and nothing else; the constructor's two
        /// factory parameters are not part of this delegate.
        /// </summary>
        public delegate CostEstimateDataModel GenericFactory(CostEstimateDto estimateDto);

        public CostEstimateDataModel(
            CostEstimateLineDataModel.Factory costEstimateLineFactory,
            Models.ManagedDefines.ManagedDefinesDataModel.Factory managedDefinesDataModelFactory,
            CostEstimateDto estimateDto)
        {
            if (estimateDto == null)
            {
                throw new ExpertEstimationException(
                    $"Cost Estimate Model must be built from an existing Estimate data source.");
            }

            ParentId = estimateDto.ParentId;
            Id = estimateDto.Id;
            ParentCode = estimateDto.ParentCode;
            ParentQuantity = estimateDto.ParentQuantity;
            ParentDuration = estimateDto.ParentDuration;
            Mode = estimateDto.Mode;
            ManagedDefines = managedDefinesDataModelFactory(estimateDto.ManagedDefines);
            // A null or empty Lines collection yields an empty array, so Lines is not null after
            // construction.
            Lines = estimateDto.Lines.IsNullOrEmpty()
                ? new CostEstimateLineDataModel[0]
                : estimateDto.Lines.Select(l => costEstimateLineFactory(l)).ToArray();
        }

        public Guid ParentId { get; }

        public Guid Id { get; }

        public string ParentCode { get; }

        public decimal? ParentQuantity { get; }

        public decimal? ParentDuration { get; }

        public CostEstimateCalculationMode Mode { get; }


        public IEnumerable<ICostEstimateLineDataModel> Lines { get; }

        public Models.ManagedDefines.IManagedDefinesDataModel ManagedDefines { get; }
    }
}
