/*
 * Carries a log file's name and raw bytes for protobuf, data contract and binary serialization.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;
namespace Calretec.ExpertEstimation.Dtos
{
    [Serializable, ProtoContract, DataContract]
	public class LogFileDto
	{
        [ProtoMember(1), DataMember]
		public string FileName { get; set; }
		[ProtoMember(2), DataMember]
		public byte[] Data { get; set; }
	}
}
