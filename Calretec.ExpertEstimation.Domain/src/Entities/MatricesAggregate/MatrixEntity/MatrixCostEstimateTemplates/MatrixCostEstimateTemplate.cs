/*
 * Holds a named cost estimate and a quantity that belong to one matrix, referenced by its id. Its
 * methods change that state and then raise domain facts. Each method that makes a change raises
 * ShardChanged for the owning matrix. All except UpdateManagedDefines also raise a
 * template-specific fact carrying the project id and this instance. SetName and SetQuantity skip
 * unchanged values, while SetCostEstimate and ResetCostEstimateLines raise their facts on every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates
{
    [ProtoContract(Surrogate = typeof(MatrixCostEstimateTemplateSurrogate))]
    public class MatrixCostEstimateTemplate : Entity, IGetPersisted
    {
        public MatrixCostEstimateTemplate()
        {
        }

        /// <summary>
        /// Builds a template with an empty cost estimate in the given calculation mode. A null
        /// quantity falls back to matrix.DefaultQuantity, but an explicit 0 is kept, because ??
        /// only replaces null.
        /// </summary>
        public MatrixCostEstimateTemplate(
            IMatrix matrix,
            string name,
            CostEstimateCalculationMode estimateMode,
            decimal? quantity = null)
        {
            MatrixId = matrix.Id;
            Name = name;
            CostEstimate = new CostEstimate(estimateMode);
            Quantity = quantity ?? matrix.DefaultQuantity;
        }

        /// <summary>
        /// Json.NET rebuilds a stored template through this constructor; it assigns the values as
        /// given, with no checks and no facts raised.
        /// </summary>
        [JsonConstructor]
        public MatrixCostEstimateTemplate(
            Guid matrixId,
            string name,
            decimal quantity,
            IUpdatableCostEstimate costEstimate)
        {
            MatrixId = matrixId;
            Name = name;
            Quantity = quantity;
            CostEstimate = costEstimate;
        }

        /// <summary>
        /// MID, N, Q and CE are the JSON keys for these properties; renaming one means JSON written
        /// earlier no longer fills it.
        /// </summary>
        [JsonProperty("MID")]
        public Guid MatrixId { get; private set; }

        [JsonProperty("N")]
        public string Name { get; private set; }

        [JsonProperty("Q")]
        public decimal Quantity { get; private set; }

        [JsonProperty("CE")]
        public IUpdatableCostEstimate CostEstimate { get; private set; }

        /// <summary>
        /// Returns without raising facts when the name is unchanged. A null or empty name is
        /// accepted, and only names longer than 255 characters throw, leaving the old name in
        /// place. Example: a 256-character name throws, while a 255-character one is stored.
        /// </summary>
        public void SetName(
            Guid projectId,
            string name)
        {
            if (Name == name) return;

            if (!String.IsNullOrEmpty(name) && name.Length > 255)
            {
                throw new ExpertEstimationException($"The Name for matrix cost estimate template must be less than 255 characters");
            }

            Name = name;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixCostEstimateTemplateNameChanged(
                projectId, 
                this));
        }

        public void SetQuantity(
            Guid projectId,
            decimal quantity)
        {
            if (Quantity == quantity) return;

            Quantity = quantity;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixCostEstimateTemplateQuantityChanged(
                projectId,
                this));
        }

        /// <summary>
        /// The estimate is replaced outright with no equality check, so both facts are raised even
        /// when the same instance is passed again.
        /// </summary>
        public void SetCostEstimate(
            Guid projectId, 
            IUpdatableCostEstimate costEstimate)
        {
            this.CostEstimate = costEstimate;

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixCostEstimateTemplateUpdated(
                projectId, 
                this));
        }

        /// <summary>
        /// Rebuilds the estimate's lines from DTOs in three steps: remove all lines, set the mode,
        /// then turn each DTO into a CostEstimateLine and insert it in ascending LineNumber order.
        /// DTOs numbered 3, 1, 2 are inserted as 1, 2, 3. An empty sequence leaves the estimate
        /// with no lines in the new mode.
        /// </summary>
        public void ResetCostEstimateLines(
            Guid projectId, 
            CostEstimateCalculationMode mode,
            IEnumerable<CostEstimateLineDto> lines)
        {
            // Clear the lines
            this.CostEstimate.RemoveAllLines(projectId);

            // Need to add the lines in order to ensure we have shifted first
            this.CostEstimate.SetMode(mode);

            foreach (var lineDto in lines.OrderBy(l => l.LineNumber))
            {
                var line = new CostEstimateLine(
                    lineDto.Id,
                    lineDto.LineNumber,
                    lineDto.Name,
                    lineDto.Quantity,
                    lineDto.Production,
                    lineDto.Number,
                    lineDto.ResourceId,
                    lineDto.MatrixItemIdentifier,
                    lineDto.Formula,
                    lineDto.IsExcluded,
                    lineDto.Highlight,
                    lineDto.IsBold,
                    lineDto.IsUnderlined,
                    lineDto.IsItalics,
                    lineDto.Tags);

                this.CostEstimate.InsertLine(projectId, line);
            }

            // Both facts are raised once after all inserts, not once per line.
            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));

            DomainFacts.Raise(new MatrixCostEstimateTemplateUpdated(projectId, this));
        }

        /// <summary>
        /// A null list is a no-op. Otherwise the defines are handed to the estimate's
        /// ManagedDefines, and only ShardChanged is raised, with no template-specific fact.
        /// </summary>
        public void UpdateManagedDefines(ManagedDefineListDto managedDefines)
        {
            if (managedDefines == null)
            {
                return;
            }

            this.CostEstimate
                .ManagedDefines
                .UpdateManagedDefines(managedDefines.ManagedDefines);

            DomainFacts.Raise(new ShardChanged(MatrixId, typeof(Matrix)));
        }
    }
}
