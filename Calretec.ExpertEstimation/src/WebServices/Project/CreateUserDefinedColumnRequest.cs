using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Creates a user defined column in the current project; the response carries its id.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CreateUserDefinedColumnRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public UserDefinedColumnDto UserDefinedColumn { get; set; }
    }
}
