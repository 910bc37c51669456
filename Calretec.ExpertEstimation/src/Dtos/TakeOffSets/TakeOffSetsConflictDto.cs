using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.TakeOffSets
{
    /// <summary>
    /// used to return information about confllicts
    /// </summary>
    [Serializable]
    [DataContract()]
    [ProtoContract()]
    public class TakeOffSetsConflictDto
    {
        /// <summary>
        /// Takeoffset Name that is being pastes.
        /// </summary>
        [DataMember()]
        [ProtoMember(1)]
        public string TakeOffSetName { get; set; }

        /// <summary>
        /// TakeOff Reference name that is pasting to the destination location.
        /// </summary>
        [DataMember()]
        [ProtoMember(2)]
        public string ReferenceName { get; set; }

        /// <summary>
        /// Flag to know if the name is Conflicting.
        /// </summary>
        [DataMember()]
        [ProtoMember(3)]
        public bool NameIsConflicting { get; set; }

        /// <summary>
        /// Flag to Know If Reference name Is Conflicting.
        /// </summary>
        [DataMember()]
        [ProtoMember(4)]
        public bool ReferenceIsConflicting { get; set; }

        /// <summary>
        /// Gets or sets the Existing item name
        /// </summary>
        [DataMember()]
        [ProtoMember(5)]
        public string ExistingItemName { get; set; }

        /// <summary>
        /// Gets or sets the Existing item reference name
        /// </summary>
        [DataMember()]
        [ProtoMember(6)]
        public string ExistingItemReference { get; set; }

        /// <summary>
        /// Gets or sets the Existing item description
        /// </summary>
        [DataMember()]
        [ProtoMember(7)]
        public string ExistingDescription { get; set; }

        /// <summary>
        /// Gets or sets the  Difference found in insert
        /// </summary>
        [DataMember()]
        [ProtoMember(8)]
        public string NewTemplateDifferences { get; set; }

        /// <summary>
        /// Gets or sets the  Difference found in existing
        /// </summary>
        [DataMember()]
        [ProtoMember(9)]
        public string ExistingTemplateDifferences { get; set; }

    }
}
