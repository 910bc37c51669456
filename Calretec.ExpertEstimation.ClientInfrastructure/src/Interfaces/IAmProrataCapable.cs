/*
 * Exposes an id, an eligibility flag and an original quantity, with a setter method for quantity.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IAmProrataCapable
	{
		Guid Id { get; }
		bool IsEligibleForProrata { get; }
		decimal? OriginalQuantity { get; }
		void SetQuantity(decimal? quantity);
	}
}
