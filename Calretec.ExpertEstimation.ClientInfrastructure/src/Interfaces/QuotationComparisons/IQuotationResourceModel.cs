/*
 * Entity whose settable, nullable resource id can link it to a resource or to none.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.QuotationComparisons
{
	public interface IQuotationResourceModel : IEntity, IIdentifiable
	{
		Guid? ResourceId { get; set; }
	}
}
