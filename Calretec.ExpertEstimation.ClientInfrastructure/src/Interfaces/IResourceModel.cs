/*
 * Combines many resource-related contracts with the client's own resource fields: a nullable base
 * rate, applied factor, base quantity and sell rate, project use and value, a supplier, a group
 * flag, and a get-only last rate change time.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces
{
	public interface IResourceModel : IResource, IReferenceUserDefinedColumns, IResourceForAccumulatingUsage,
		IEntity, IIdentifiable, IName, IShard, IResourceCalculationResultSummary
	{
		decimal? BaseRate { get; set; }
        string Supplier { get; set; }
        decimal? UseInProject { get; set; }
	    decimal? ValueInProject { get; set; }
	    bool IsGroupResource { get; set; }
        decimal? AppliedFactor { get; set; }
	    decimal? BaseQuantity { get; set; }
	    decimal? SellRate { get; set; }
	    DateTimeOffset? RateLastChanged { get; }
	}
}
