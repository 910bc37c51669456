/*
 * Records which templates of one matrix apply to a code, by holding the matrix id and a list of
 * template ids. The parameterless constructor starts with an empty list.
 */
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CodeAggregate
{
    [ProtoContract(Surrogate = typeof(CodeMatrixTemplateAllocationSurrogate))]
    public class CodeMatrixTemplateAllocation : ICodeMatrixTemplateAllocation
    {
        public CodeMatrixTemplateAllocation()
        {
            MatrixTemplateIds = new List<Guid>();
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor. The list is stored by reference, not copied, and
        /// a null argument stays null.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public CodeMatrixTemplateAllocation(Guid matrixId, List<Guid> matrixTemplateIds)
        {
            MatrixId = matrixId;
            MatrixTemplateIds = matrixTemplateIds;
        }

        public Guid MatrixId { get; private set; }

        /// <summary>
        /// The setter is private, but the list itself can still be changed through this reference.
        /// </summary>
        public List<Guid> MatrixTemplateIds { get; private set; }
    }
}
