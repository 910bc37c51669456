/*
 * Holds a project's carbon profiles and carbon factors as arrays, tagged with the project id, so
 * they can be serialized with protobuf-net or data contract serialization. Create builds it from
 * DTOs. It first indexes the factors by Id, then converts each profile with that lookup, and
 * separately converts each factor. Properties have private setters, so they are filled only by the
 * constructors or by a serializer.
 */
namespace Calretec.ExpertEstimation.ClipboardModel
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;

    using ProtoBuf;

    [Serializable]
	[ProtoContract]
	[DataContract]
	public sealed class CarbonProfilesClipboardModel : IAmAClipboardModel
	{
		[ProtoMember(2)]
		[DataMember]
		public CarbonProfileClipboardModel[] Profiles { get; private set; } = Array.Empty<CarbonProfileClipboardModel>();

		[ProtoMember(3)]
		[DataMember]
		public CarbonFactorClipboardModel[] Factors { get; private set; } = Array.Empty<CarbonFactorClipboardModel>();

		// ReSharper disable once UnusedMember.Local
		private CarbonProfilesClipboardModel()
		{
		}

		public CarbonProfilesClipboardModel(Guid projectId, CarbonProfileClipboardModel[] profiles, CarbonFactorClipboardModel[] factors)
		{
			// Arrays are stored as passed, with no copying or null check, so a null argument
			// replaces the empty default.
			this.Profiles = profiles;
			this.Factors = factors;
			this.ProjectId = projectId;
		}

		/// <summary>
		/// Declared after the arrays but numbered 1; protobuf-net orders the wire data by these
		/// numbers, not by declaration order.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public Guid ProjectId { get; private set; }

		public static CarbonProfilesClipboardModel Create(Guid projectId, CarbonProfileDto[] profileDtos, CarbonFactorDto[] factorDtos)
		{
			// Factors are viewed as ICarbonFactor and keyed by Id, and every profile conversion
			// receives this same lookup.
			var factorsById = factorDtos.ToDictionaryWithCapacity(item => item.Id, item => (ICarbonFactor)item);
			var profileClipboardModels = profileDtos.Select(dto => CarbonProfileClipboardModel.Create(dto, factorsById)).ToArray();
			var factorClipboardModels = factorDtos.Select(CarbonFactorClipboardModel.Create).ToArray();
			return new CarbonProfilesClipboardModel(projectId, profileClipboardModels, factorClipboardModels);
		}
	}
}
