/*
 * Message describing a newly added take-off set by Guid, name and reference name.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    // ReSharper disable once InheritdocConsiderUsage
    public class TakeOffSetAddedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// The name comes before the reference name in the argument list, though the body assigns
        /// them in the opposite order; only the reference name is get-only, the id and name stay
        /// settable.
        /// </summary>
        public TakeOffSetAddedClientMessage(Guid takeOffSetId, string takeOffSetName, string takeOffSetReferenceName)
        {
            TakeOffSetId = takeOffSetId;
            NewTakeOffSetReferenceName = takeOffSetReferenceName;
            NewTakeOffSetName = takeOffSetName;
        }

        public Guid TakeOffSetId { get; set; }

        public string NewTakeOffSetReferenceName { get; }

        public string NewTakeOffSetName { get; set; }
    }
}
