/*
 * Response holding one boolean named UpdateProjectNotes alongside the error and info message lists
 * overridden from ResponseBase.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Security.Claims;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateProjectNotesResponse : ResponseBase
    {
        /// <summary>
        /// The property shares the class's stem name but is a plain bool; false arrives both when
        /// set false and when never set.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public bool UpdateProjectNotes { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
