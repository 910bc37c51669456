/*
 * Carries a code set's daily code flow results across protobuf serialization as an id plus a list
 * of daily-result surrogates. Each direction builds a new list, converting every daily result
 * through the CodeFlowDailyResultSurrogate operators. Null converts to null.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CodeFlowCodeSetResultSurrogate
    {
        [ProtoMember(1)] public Guid Id { get; }

        [ProtoMember(2)] public List<CodeFlowDailyResultSurrogate> DailyResults { get; }

        /// <summary>
        /// Gives a deserialized instance an empty, non-null list; Id stays Guid.Empty.
        /// </summary>
        public CodeFlowCodeSetResultSurrogate()
        {
            DailyResults = new List<CodeFlowDailyResultSurrogate>();
        }

        public CodeFlowCodeSetResultSurrogate(
            Guid id, List<CodeFlowDailyResultSurrogate> dailyResults
        )
        {
            Id = id;
            DailyResults = dailyResults;
        }

        /// <summary>
        /// Each item is first cast to the concrete CodeFlowDailyResult, because the conversion is
        /// defined from that class; an item of any other type throws InvalidCastException. A null
        /// item becomes a null surrogate, and a null DailyResults throws ArgumentNullException from
        /// Select.
        /// </summary>
        public static implicit operator CodeFlowCodeSetResultSurrogate(
            CodeFlowCodeSetResult value
        )
        {
            if (value is null)
            {
                return null;
            }

            return new CodeFlowCodeSetResultSurrogate(
                                                       value.Id,
                                                       value.DailyResults
                                                            .Select(i => (CodeFlowDailyResultSurrogate)(CodeFlowDailyResult)i)
                                                            .ToList());
        }


        /// <summary>
        /// Builds a new list typed as ICodeFlowDailyResult, as the entity constructor takes it; a
        /// null item in the surrogate list comes back as null.
        /// </summary>
        public static implicit operator CodeFlowCodeSetResult(
            CodeFlowCodeSetResultSurrogate value
        )
        {
            if (value is null)
            {
                return null;
            }

            return new CodeFlowCodeSetResult(
                                              value.Id,
                                              value.DailyResults
                                                   .Select(i => (CodeFlowDailyResult)i)
                                                   .ToList<ICodeFlowDailyResult>());
        }
    }
}
