/*
 * Request carrying the carbon factor DTOs to save in the current project.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CarbonProfiles
{
    /// <summary>
    /// Saves the carbon factors of the current project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SaveCarbonFactorsRequest : IRequest
    {
        /// <summary>
        /// Defaults to an empty array rather than null, so a request built without factors still
        /// serializes and reads back as empty.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public CarbonFactorDto[] Factors { get; set; } = Array.Empty<CarbonFactorDto>();
    }
}
