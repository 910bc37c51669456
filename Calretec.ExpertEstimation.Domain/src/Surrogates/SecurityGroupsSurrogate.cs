/*
 * Serializes a collection of security groups as a list of SecurityGroupSurrogate. It converts each
 * group individually in both directions with a LINQ projection and a cast, and returns null for
 * null input.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SecurityConfigurationAggregate;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SecurityGroupsSurrogate
	{
		[ProtoMember(1)]
		public List<SecurityGroupSurrogate> Groups { get; }

		public SecurityGroupsSurrogate()
		{
			// Defaulting to an empty list keeps Groups non-null for the back conversion's Select
			// when no groups are read.
			Groups = new List<SecurityGroupSurrogate>();
		}

		public SecurityGroupsSurrogate(List<SecurityGroupSurrogate> groups)
		{
			Groups = groups;
		}

		public static implicit operator SecurityGroupsSurrogate(SecurityGroups value)
		{
			if (value is null)
			{
				return null;
			}

			return new SecurityGroupsSurrogate(value.Groups.Select(i => (SecurityGroupSurrogate)i).ToList());
		}

		public static implicit operator SecurityGroups(SecurityGroupsSurrogate value)
		{
			if (value is null)
			{
				return null;
			}

			return new SecurityGroups(value.Groups.Select(i => (SecurityGroup)i).ToList());
		}
	}
}
