/*
 * Report DTO that carries the project notes as raw bytes alongside the base report messages and
 * tender number.
 */
using Calretec.ExpertEstimation.Dtos.Projects;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Reports.ProjectNotes
{
    [ProtoContract]
    [DataContract]
    public class ProjectNotesReportDto : ReportDto
    {
        /// <summary>
        /// Defaults to an empty array; OverwriteList makes a deserialized value replace it instead
        /// of adding to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public byte[] ProjectNotes { get; set; } = Array.Empty<byte>();

        public ProjectNotesReportDto() : base(new List<ProjectMessageDto>(), string.Empty)
        {
        }

        public ProjectNotesReportDto(IEnumerable<ProjectMessageDto> projectMessages, string projectTenderNumber) : base(projectMessages, projectTenderNumber)
        {
        }
    }
}
