/*
 * Reports that one cash-flow scenario in a project has a new calendar. The message can be written
 * by both the data-contract serializer and protobuf-net. The full constructor stores the scenario
 * id and calendar and passes the project id to the base.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowScenarioCalendarChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Serializers use this parameterless form and fill the members afterward; the base gets an
        /// empty project id.
        /// </summary>
        public CashFlowScenarioCalendarChangedMessage() : base(Guid.Empty) { }

        public CashFlowScenarioCalendarChangedMessage(Guid projectId, Guid scenarioId, CalendarDto calendar) : base(projectId)
        {
            ScenarioId = scenarioId;
            Calendar = calendar;
        }

        [DataMember]
        [ProtoMember(1)]
        public Guid ScenarioId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public CalendarDto Calendar { get; set; }
    }
}
