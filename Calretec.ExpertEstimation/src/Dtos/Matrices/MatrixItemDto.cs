/*
 * Represents one cell of a matrix: its position, name, quantity, rates, use-in-project data,
 * attributes and cost estimate line summaries. The cell is tied to its matrix and to a cost
 * estimate template by id. One constructor builds an empty cell at a location; the other chains to
 * it and then fills in the remaining values.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.Dtos.Matrices
{
    /// <summary>
    ///     Data transfer object for MatrixItem.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [DataContract]
    public class MatrixItemDto
    {
        public MatrixItemDto() { }

        /// <summary>
        /// Builds an empty cell at (vertical, horizontal). Id and the template id stay Guid.Empty,
        /// the name stays null, and UseInProject gets a fresh instance with no values.
        /// </summary>
        public MatrixItemDto(Guid matrixId, int vertical, int horizontal)
        {
            MatrixId = matrixId;

            Location = new MatrixItemLocation(vertical, horizontal);
            UseInProject = new MatrixItemUseInProjectDto();
            Attributes = new List<MatrixItemAttributeDto>();
            CostEstimateLineSummaries = new List<CostEstimateLineSummaryDto>();
        }

        /// <summary>
        /// Runs the location constructor first, then assigns the rest. UseInProject is replaced by
        /// the argument, so passing null leaves it null rather than the fresh instance. IsUsed,
        /// Attributes and the line summaries are not filled here.
        /// </summary>
        public MatrixItemDto(Guid id, Guid matrixId, string matrixItemName, int vertical, int horizontal, decimal quantity, decimal? calculatedRate,
                             decimal? sellRate, Guid matrixCostEstimateTemplateId, MatrixItemUseInProjectDto useInProject) : this(matrixId, vertical, horizontal)
        {
            Id = id;
            MatrixItemName = matrixItemName;
            Quantity = quantity;

            CalculatedRate = calculatedRate;
            SellRate = sellRate;

            MatrixCostEstimateTemplateId = matrixCostEstimateTemplateId;
            UseInProject = useInProject;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid Id { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public Guid MatrixId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public Guid MatrixCostEstimateTemplateId { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public MatrixItemUseInProjectDto UseInProject { get; set; }

        /// <summary>
        /// The private setter means that only the constructors or the deserializers set the name.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public string MatrixItemName { get; private set; }

        [DataMember]
        [ProtoMember(6)]
        public MatrixItemLocation Location { get; private set; }

        [DataMember]
        [ProtoMember(7)]
        public decimal Quantity { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal? CalculatedRate { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public decimal? SellRate { get; set; }

        /// <summary>
        /// No constructor sets IsUsed, so it is false until it is assigned.
        /// </summary>
        [DataMember]
        [ProtoMember(10)]
        public bool IsUsed { get; set; }

        /// <summary>
        /// OverwriteList replaces this list on protobuf deserialization rather than appending to
        /// the one created here.
        /// </summary>
        [DataMember]
        [ProtoMember(11, OverwriteList = true)]
        public List<MatrixItemAttributeDto> Attributes { get; set; } = new List<MatrixItemAttributeDto>();

        [DataMember]
        [ProtoMember(12, OverwriteList = true)]
        public List<CostEstimateLineSummaryDto> CostEstimateLineSummaries { get; set; } = new List<CostEstimateLineSummaryDto>();
    }
}
