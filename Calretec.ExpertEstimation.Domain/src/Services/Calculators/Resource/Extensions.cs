/*
 * Extension helpers for resource calculation. One reads the numeric result only when the result
 * object also implements the base result interface. The other tests whether a resource is tied to
 * a calculation template.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
	internal static class Extensions
	{
		/// <summary>
		/// Returns null when the value does not implement IBaseResourceCalculationResult, or when
		/// that interface's result is itself null.
		/// </summary>
		public static decimal? ResourceCalculationResult(this IResourceCalculationResult value)
		{
			return (value as IBaseResourceCalculationResult)?.ResourceCalculationResult;
		}

		/// <summary>
		/// True only for resources implementing IUpdatableBaseResource whose ResourceTemplateId is
		/// set; any other resource type gives false.
		/// </summary>
		public static bool UsesResourceTemplates(this IResource item)
		{
			return item is IUpdatableBaseResource baseResource && baseResource.ResourceTemplateId.HasValue;
		}
	}
}
