using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.OverheadCostSchedule
{
    /// <summary>
    /// Message for notifications when the count of an Overhead Schedule changed (count &gt; 0 or count == 0) 
    /// </summary>
    [DataContract]
    [ProtoContract]
    public sealed class OverheadCostScheduleCountChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// This message was created in non project context.
        /// </summary>
        public OverheadCostScheduleCountChangedMessage()
            : base(Guid.Empty)
        {
            // Nothing to do here.
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OverheadCostScheduleCountChangedMessage"/> class.
        /// </summary>
        /// <param name="projectId">Id of the project that was updated.</param>
        /// <param name="hasScheduleItems">Whether the schedule has any items.</param>
        public OverheadCostScheduleCountChangedMessage(Guid projectId, bool hasScheduleItems)
            : base(projectId)
        {
            // The flag only says whether the schedule has any items, not how many. A receiver
            // learns that the schedule went from empty to non-empty or back, and nothing about
            // individual rows. Deserialization fills it through the private setter, while code can
            // set it only through this constructor.
            HasScheduleItems = hasScheduleItems;
        }

        /// <summary>
        /// Changes to the Overhead Costs rows manifest themselves with a change to this flag.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public bool HasScheduleItems { get; private set; }
    }
}
