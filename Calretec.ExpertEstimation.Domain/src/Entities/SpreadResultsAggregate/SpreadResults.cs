/*
 * Per-project aggregate that holds the latest ProjectSpreadResult and announces each change to it
 * with a SpreadResultsChanged fact. SetProjectSpreadResult either replaces the held result or,
 * when given null, keeps the current result and marks it as not calculated. Both paths raise the
 * fact.
 */
using System;
using Autofac;
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.SpreadResults;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    [ProtoContract(Surrogate = typeof(SpreadResultsSurrogate))]
    public class SpreadResults : CalculatedAggregateWithinAProject, IGetPersisted
    {
        /// <summary>
        /// ProjectSpreadResult stays null here; only the projectId constructor creates an empty
        /// result.
        /// </summary>
        public SpreadResults()
        {
        }
        
        public SpreadResults(Guid projectId)
            : base(projectId)
        {
            ProjectSpreadResult = new ProjectSpreadResult();
        }

        /// <summary>
        /// Json.NET restore path. lastCalculated is passed to the base class, and the stored result
        /// is kept as given.
        /// </summary>
        [JsonConstructor]
        public SpreadResults(Guid projectId, ProjectSpreadResult projectSpreadResult, DateTimeOffset? lastCalculated)
            : base(projectId, lastCalculated)
        {
            ProjectSpreadResult = projectSpreadResult;
        }

        public ProjectSpreadResult ProjectSpreadResult { get; private set; }

        /// <summary>
        /// projectId is used only for the raised fact. In the null branch, the fact carries the
        /// existing result object with its flag now false, so listeners see the earlier values
        /// alongside the cleared flag.
        /// </summary>
        public void SetProjectSpreadResult(Guid projectId, ProjectSpreadResult projectSpreadResult)
        {
            if (projectSpreadResult != null)
            {
                ProjectSpreadResult = projectSpreadResult;
                DomainFacts.Raise(new SpreadResultsChanged(projectId, projectSpreadResult));
            }
            else
            {
                ProjectSpreadResult.HasSpreadCalculationBeenPerformed = false;
                DomainFacts.Raise(new SpreadResultsChanged(projectId, ProjectSpreadResult));
            }
        }
    }
}
