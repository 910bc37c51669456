/*
 * Domain entity holding one project's exported project file as a byte array, serialized through a
 * protobuf surrogate and marked for persistence.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Serialization;

namespace Calretec.ExpertEstimation.Domain.Entities.ArchiveProjects
{
    [ProtoContract(Surrogate = typeof(ArchiveProjectSurrogate))]
    public class ArchiveProject : OneToOneAggregateOfAProject, IGetPersisted
    {
        [DataMember]
        public byte[] ExportedProjectFile { get; private set; } = Array.Empty<byte>();

        public ArchiveProject()
        { }

        public ArchiveProject(
            Guid id) 
        {
            Id = id;
        }

        public ArchiveProject(
            Guid id,
            byte[] exportedProjectFile) : this(id)
        {
            ExportedProjectFile = exportedProjectFile;
        }

        public ArchiveProject(
            Guid id,
            byte[] exportedProjectFile,
            int version) : this(
            id,
            exportedProjectFile)
        {
            // Only this overload sets Version; the others leave it at whatever the base type gives
            // it.
            Version = version;
        }

        public void UpdateExportModel(
            byte[] exportedProjectFile)
        {
            ExportedProjectFile = exportedProjectFile;
        }
    }
}
