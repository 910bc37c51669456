/*
 * Reports a batch of cash-flow scenarios deleted from one project, carrying the DTO of each
 * deleted scenario as a single protobuf list.
 */
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CashFlowScenarios
{
    [DataContract]
    [ProtoContract]
    public sealed class CashFlowScenariosDeletedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace the list created by the initializer instead of
        /// appending the decoded items to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<CashFlowScenarioDto> Scenarios { get; private set; } = new List<CashFlowScenarioDto>();

        public CashFlowScenariosDeletedMessage() : base(Guid.Empty) { }

        public CashFlowScenariosDeletedMessage(
            Guid projectId,
            CashFlowScenarioDto[] scenarios) : base(projectId)
        {
            // ToList copies the array into a new list. A null array throws ArgumentNullException,
            // and an empty array gives an empty list.
            Scenarios = scenarios.ToList();
        }
    }
}
