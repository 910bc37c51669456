/*
 * Serializes a whole cost estimate with protobuf-net by pairing it with surrogate forms of its
 * lines, question defines and managed defines. Converting to the surrogate maps each line and each
 * defines object through its own implicit operator, and converting back reverses every step, so
 * the two operators must change together.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Entities.QuestionDefines;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CostEstimateSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public List<CostEstimateLineSurrogate> Lines { get; }

        [ProtoMember(3)]
        public CostEstimateCalculationMode Mode { get; }

        [ProtoMember(4)]
        public QuestionDefinesSurrogate QuestionDefines { get; }

        [ProtoMember(5)]
        public EstimateRepresents EstimateRepresents { get; }

        [ProtoMember(6)]
        public ManagedDefinesSurrogate ManagedDefines { get; }

        public CostEstimateSurrogate()
        {
            // Starts with an empty list, so a surrogate made this way still has a list for the
            // back conversion to enumerate.
            Lines = new List<CostEstimateLineSurrogate>();
        }

        /// <summary>
        /// Takes managedDefines before estimateRepresents, the reverse of their tags 6 and 5;
        /// callers must follow the parameter order, not the tag order.
        /// </summary>
        public CostEstimateSurrogate(Guid id, List<CostEstimateLineSurrogate> lines, CostEstimateCalculationMode mode, QuestionDefinesSurrogate questionDefines, ManagedDefinesSurrogate managedDefines, EstimateRepresents estimateRepresents)
        {
            Id = id;
            Lines = lines;
            Mode = mode;
            QuestionDefines = questionDefines;
            ManagedDefines = managedDefines;
            EstimateRepresents = estimateRepresents;
        }

        public static implicit operator CostEstimateSurrogate(CostEstimate value)
        {
            // Each line is cast to CostEstimateLine first so that its implicit operator to the
            // surrogate applies; a line of another runtime type makes the cast throw. The defines
            // objects go through the same two-step cast.
            return value == null ? null : new CostEstimateSurrogate(value.Id, value.Lines.Select(i => (CostEstimateLineSurrogate) (CostEstimateLine) i).ToList(), value.Mode, (QuestionDefinesSurrogate) (QuestionDefines) value.QuestionDefines, (ManagedDefinesSurrogate) (ManagedDefines) value.ManagedDefines, value.EstimateRepresents);
        }

        public static implicit operator CostEstimate(CostEstimateSurrogate value)
        {
            // Lines and defines convert back through the surrogate operators into a new list; a
            // null surrogate returns null.
            return value == null ? null : new CostEstimate(value.Id, value.Lines.Select(i => (CostEstimateLine) i).ToList(), value.Mode, (QuestionDefines) value.QuestionDefines, (ManagedDefines) value.ManagedDefines, value.EstimateRepresents);
        }
    }
}
