/*
 * Carries a matrix id and its list of matrix template ids across protobuf serialization. Both
 * implicit operators pass the two values straight between the entity and the surrogate. A null on
 * either side converts to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeMatrixTemplateAllocationSurrogate
    {
        [ProtoMember(1)]
        public Guid MatrixId { get; }

        /// <summary>
        /// Tag 2 holds the template ids as a list, so order and duplicates are kept as given.
        /// </summary>
        [ProtoMember(2)]
        public List<Guid> MatrixTemplateIds { get; }

        /// <summary>
        /// Gives a deserialized instance an empty, non-null template list; MatrixId stays
        /// Guid.Empty.
        /// </summary>
        public CodeMatrixTemplateAllocationSurrogate()
        {
            MatrixTemplateIds = new List<Guid>();
        }

        /// <summary>
        /// Stores the list reference it is given, with no copy or null check.
        /// </summary>
        public CodeMatrixTemplateAllocationSurrogate(
            Guid matrixId,
            List<Guid> matrixTemplateIds
        )
        {
            MatrixId = matrixId;
            MatrixTemplateIds = matrixTemplateIds;
        }

        /// <summary>
        /// Hands the entity's template id list to the surrogate constructor without copying it
        /// here.
        /// </summary>
        public static implicit operator CodeMatrixTemplateAllocationSurrogate(
            CodeMatrixTemplateAllocation value
        )
        {
            return value != null
                       ? new CodeMatrixTemplateAllocationSurrogate(
                                                                    value.MatrixId,
                                                                    value.MatrixTemplateIds
                                                                  )
                       : null;
        }


        /// <summary>
        /// The surrogate's list goes straight to the entity constructor, so an empty list stays
        /// empty and is not replaced.
        /// </summary>
        public static implicit operator CodeMatrixTemplateAllocation(
            CodeMatrixTemplateAllocationSurrogate value
        )
        {
            return value != null
                       ? new CodeMatrixTemplateAllocation(
                                                           value.MatrixId,
                                                           value.MatrixTemplateIds
                                                         )
                       : null;
        }
    }
}
