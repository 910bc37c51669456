/*
 * Immutable pairing of a carbon profile id with an optional multiplier, built from DTO arrays and
 * compared by value on both fields. AreAllocationsTheSame uses that element equality to compare
 * whole allocation arrays position by position.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources
{
	public sealed class CarbonProfileAllocationModel : ICarbonProfileAllocation, IGetPersisted, IEquatable<CarbonProfileAllocationModel>
	{
		public CarbonProfileAllocationModel(Guid carbonProfileId, decimal? multiplier)
		{
			CarbonProfileId = carbonProfileId;
			Multiplier = multiplier;
		}

		public Guid CarbonProfileId { get; }
		public decimal? Multiplier { get; }

		/// <summary>
		/// Maps each DTO one to one, keeping order; a null array makes Select throw
		/// ArgumentNullException.
		/// </summary>
		public static CarbonProfileAllocationModel[] Create(CarbonProfileAllocationDto[] allocations)
		{
			return allocations.Select(item => new CarbonProfileAllocationModel(item.CarbonProfileId, item.Multiplier))
							  .ToArray();
		}

		public bool Equals(CarbonProfileAllocationModel other)
		{
			if (other is null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Two null multipliers count as equal, but a null multiplier and one with a value do
			// not.
			return CarbonProfileId.Equals(other.CarbonProfileId) &&
				   Multiplier == other.Multiplier;
		}

		/// <inheritdoc cref="object.Equals(object)"/>
		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj) || (obj is CarbonProfileAllocationModel other
												  && Equals(other));
		}

		/// <inheritdoc cref="object.GetHashCode"/>
		public override int GetHashCode()
		{
			// Multiplying by 397 before the XOR keeps swapped field hashes apart; a null
			// multiplier hashes as zero.
			return (CarbonProfileId.GetHashCode() * 397) ^ Multiplier.GetHashCode();
		}

		public static bool operator ==(CarbonProfileAllocationModel left, CarbonProfileAllocationModel right)
		{
			// The static object.Equals deals with null operands before calling the override, so
			// two nulls compare equal.
			return Equals(left, right);
		}

		public static bool operator !=(CarbonProfileAllocationModel left, CarbonProfileAllocationModel right)
		{
			return !Equals(left, right);
		}

		public static bool AreAllocationsTheSame(CarbonProfileAllocationModel[] firstCarbonProfileAllocations,
												 CarbonProfileAllocationModel[] secondCarbonProfileAllocations)
		{
			if (firstCarbonProfileAllocations is null && secondCarbonProfileAllocations is null)
			{
				return true;
			}

			var firstCount = firstCarbonProfileAllocations is null ? 0 : firstCarbonProfileAllocations.Length;
			var secondCount = secondCarbonProfileAllocations is null ? 0 : secondCarbonProfileAllocations.Length;
			// Arrays of differing length return false here without any element being compared.
			if (firstCount != secondCount)
			{
				return false;
			}

			// Comparison is positional, so [A, B] against [B, A] gives false even though both hold
			// the same allocations.
			return firstCarbonProfileAllocations is System.Collections.IStructuralEquatable equatableCollection && equatableCollection.Equals(secondCarbonProfileAllocations, System.Collections.StructuralComparisons.StructuralEqualityComparer);
		}
	}
}
