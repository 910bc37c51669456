using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule
{
    /// <summary>
    /// Contains the list of results that changed.
    /// </summary>
    [DataContract(IsReference = false)]
    [ProtoContract]
    public sealed class OverheadCostScheduleResultsCalculatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public OverheadCostScheduleResultsCalculatedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Creates an instance of the message for a project.
        /// </summary>
        /// <param name="projectId">The id of the project that was updated</param>
        /// <param name="itemResultsThatChanged">Item results that have changed</param>
        public OverheadCostScheduleResultsCalculatedMessage(Guid projectId, OverheadCostScheduleItemResultDto[] itemResultsThatChanged)
            : base(projectId)
        {
            // The results are copied into a new list, and the property's private setter keeps
            // outside code from replacing the list after construction. The list itself can still
            // be changed through the property. Only the item results that changed are carried
            // here, not the full schedule. A null array throws ArgumentNullException.
            ItemResultsThatChanged = itemResultsThatChanged.ToList();
        }

        /// <summary>
        /// The cost schedule item/result pairs that changed.
        /// </summary>
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<OverheadCostScheduleItemResultDto> ItemResultsThatChanged { get; private set; } = new List<OverheadCostScheduleItemResultDto>();
    }
}
