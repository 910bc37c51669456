/*
 * Snapshot of machine and process details: installed memory, processor and OS descriptions,
 * storage space and extended memory figures. Most values are plain strings, so their formatting
 * and units are set by whatever fills them. Only installed memory and the two drive-space figures
 * are decimals. The two nested DTOs are separate protobuf contracts referenced through tags 7 and
 * 8.
 */
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SystemInformation
{
    [DataContract]
    [ProtoContract]
    public class SystemInformationDto
    {
        [DataMember]
        [ProtoMember(1)]
        public decimal InstalledMemory { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string ProcessorType { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string ProcessorSpeed { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string ProcessorLoad { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string AvailableSystemMemory { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string WindowsVersion { get; set; }

        /// <summary>
        /// The nested objects have no default and stay null unless set.
        /// </summary>
        [DataMember]
        [ProtoMember(7)]
        public SystemStorageInformationDto StorageInformation { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public ExtendedMemoryInformationDto ExtendedMemoryInformation { get; set; }
    }

    /// <summary>
    /// Process-level memory figures, each carried as text.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ExtendedMemoryInformationDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string PrivateMemory { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string WorkingSet { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public string NonpagedSystemMemory { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string PagedSystemMemory { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public string PagedMemory { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public string PeakVirtualMemory { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public string PeakPagedMemory { get; set; }
    }

    /// <summary>
    /// Total and available disk space as decimals; this type does not fix their unit.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class SystemStorageInformationDto
    {
        [DataMember]
        [ProtoMember(1)]
        public decimal TotalHardDriveSpace { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public decimal AvailableHardDriveSpace { get; set; }
    }
}
