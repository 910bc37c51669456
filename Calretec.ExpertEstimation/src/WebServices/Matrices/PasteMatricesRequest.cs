/*
 * Request wrapping one MatricesPasteRequestDto that describes the matrices to paste.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Matrices
{
    /// <summary>
    /// Pastes copied matrices into the current project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class PasteMatricesRequest : IRequest
    {
        /// <summary>
        /// Has no default value, so it stays null unless the client sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public MatricesPasteRequestDto PasteRequest { get; set; }
    }
}
