/*
 * These are the mapper interfaces used for an ExpertProjectExportModel export. Every mapper except
 * IResourceUsageMapper takes the shared ExpertProjectExportContext and returns void. Their work
 * can therefore only reach the caller through that context or through other side effects, so
 * anything that runs them depends on what each one leaves in the shared context.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport.Mappers
{
	public interface IGlobalDefineMapper
	{
		void MapGlobalDefines(ExpertProjectExportContext context);
	}

	public interface IProjectMapper
	{
		void MapProject(ExpertProjectExportContext context);
	}

	public interface IResourceMapper
	{
		void MapResources(ExpertProjectExportContext context);
	}

	public interface ISpreadMapper
	{
		void MapSpread(ExpertProjectExportContext context);
	}

	public interface ICashFlowScenarioOptionsMapper
	{
		void Map(ExpertProjectExportContext context);
	}

	public interface ICashFlowItemValuePerDayMapper
	{
		void Map(ExpertProjectExportContext context);
	}

	public interface ICodeMapper
	{
		void MapCodes(ExpertProjectExportContext context);
	}

	public interface IPreAdjustmentItemMapper
	{
		void MapItems(ExpertProjectExportContext context);
	}

	public interface ICashFlowMapper
	{
		void MapCashFlow(ExpertProjectExportContext context);
	}

	/// <summary>
	/// This is the only mapper that returns its output: it turns a resource usage into a sequence
	/// of export models, given resource names keyed by Guid.
	/// </summary>
	public interface IResourceUsageMapper
	{
		IEnumerable<ResourceUsageExportModel> MapResourceUsage(ResourceUsage costResourceUsage, Dictionary<Guid, string> resourceNamesById);
	}

	/// <summary>
	/// It shares the plain Map name with the two cash flow mappers above, so the interface type,
	/// not the method name, tells these steps apart.
	/// </summary>
	public interface IDirectCostItemSpreadMapper
	{
		void Map(ExpertProjectExportContext context);
	}

	public interface IDirectCostScheduleItemMapper
	{
		void MapItems(ExpertProjectExportContext context);
	}

	public interface IPostAdjustmentItemMapper
	{
		void MapItems(ExpertProjectExportContext context);
	}

	public interface IRiskOpportunityItemMapper
	{
		void MapItems(ExpertProjectExportContext context);
	}

	public interface IDirectCostCostEstimateMapper
	{
		void MapCostEstimates(ExpertProjectExportContext context);
	}

	public interface IGroupResourceCostEstimateMapper
	{
		void MapCostEstimates(ExpertProjectExportContext context);
	}

	public interface IOverheadCostScheduleItemMapper
	{
		void MapItems(ExpertProjectExportContext context);
	}

	public interface IOverheadCostCostEstimateMapper
	{
		void MapCostEstimates(ExpertProjectExportContext context);
	}
}
