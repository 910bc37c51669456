/*
 * Groups a schedule's resources, resource templates, code schedule, user-defined columns and
 * carbon profiles into one clipboard message; it is nested both in ProjectClipboardModel and in
 * ResourceScheduleClipboardModel.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ResourceScheduleDetailsClipboardModel : ICopyUserDefinedColumns, IAmAClipboardModel
    {
        [ProtoMember(1)]
        [DataMember]
        public List<ResourceClipboardModel> Resources { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<ResourceTemplateClipboardModel> Templates { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public CodeScheduleClipboardModel CodeScheduleDetails { get; set; }
        
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initializer's empty list with the payload's
        /// columns rather than appending to it.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        [DataMember]
        public List<UserDefinedColumnClipboardModel> UserDefinedColumns { get; set; } =
            new List<UserDefinedColumnClipboardModel>();

        [ProtoMember(5)]
        [DataMember]
        public CarbonProfilesClipboardModel CarbonProfiles { get; set; }

        /// <summary>
        /// Creates the resource and template lists; CodeScheduleDetails and CarbonProfiles stay
        /// null until set.
        /// </summary>
        public ResourceScheduleDetailsClipboardModel()
        {
            Resources = new List<ResourceClipboardModel>();
            Templates = new List<ResourceTemplateClipboardModel>();
        }
    }
}
