/*
 * Holds reference objects for literal function arguments, each exposing its constructor as a
 * ConstructorInfo for reflection-based construction. ResourceTypeReference turns a set of letters
 * into a set of ResourceType values. Each letter matches the first character of a ResourceType's
 * string form, and membership is then tested by Contains. StringConstantReference wraps one
 * string. ResourceUsageReference wraps a Guid with two counts.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
	public sealed class ResourceTypeReference
	{
		public const string AllTypes = "LMPSOG";

		private readonly HashSet<ResourceType> _resourceTypes;

		public static readonly ConstructorInfo CharArrayCtor = typeof(ResourceTypeReference).GetConstructor(new[] { typeof(IEnumerable<char>) });

		/// <summary>
		/// Using every allowed letter selects every ResourceType whose name starts with one of
		/// them.
		/// </summary>
		public ResourceTypeReference() : this(AllTypes)
		{
		}

		public ResourceTypeReference(IEnumerable<char> resourceTypes)
		{
			// Letters are upper-cased, any letter not in AllTypes is dropped, and duplicates
			// collapse. For example, "mmx" becomes the set {'M'}.
			var resourceTypeChars =
				resourceTypes
					.Select(char.ToUpper)
					.Intersect(AllTypes)
					.ToHashSet();

			// Only values from CommonConstants.ResourceTypes are considered. A type is kept when
			// the first character of its ToString form is in the letter set.
			_resourceTypes =
				CommonConstants.ResourceTypes
					.Where(t => resourceTypeChars.Contains(t.ToString()[0]))
					.ToHashSet();
		}

		public bool Contains(ResourceType resourceType) => _resourceTypes.Contains(resourceType);
	}

	public sealed class StringConstantReference
	{
		/// <summary>
		/// This looks up the constructor taking a single string.
		/// </summary>
		public static readonly ConstructorInfo StringArrayCtor = typeof(StringConstantReference).GetConstructor(new[] { typeof(string) });

		public StringConstantReference(string stringConstant)
		{
			this.StringConstant = stringConstant;
		}

		public string StringConstant { get; private set; }
	}

	public sealed class ResourceUsageReference
	{
		/// <summary>
		/// This looks up the constructor taking (Guid, int, int), in that parameter order.
		/// </summary>
		public static readonly ConstructorInfo ResourceUsageCtor = typeof(ResourceUsageReference).GetConstructor(new[] { typeof(Guid), typeof(int), typeof(int) });

		/// <summary>
		/// The reflected constructor signature above matches this constructor, which stores the
		/// Guid and the counts.
		/// </summary>
		public ResourceUsageReference(Guid resourceUsageReference, int costScheduleItemCount, int resourceCount)
		{
			ResourceUsageConstant = resourceUsageReference;
			CostScheduleItemCount = costScheduleItemCount;
			ResourceCount = resourceCount;
		}

		public Guid ResourceUsageConstant { get; }

		public int CostScheduleItemCount { get; }

		public int ResourceCount { get; }
	}
}
