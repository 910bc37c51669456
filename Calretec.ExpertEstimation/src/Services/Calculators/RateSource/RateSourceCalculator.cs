/*
 * Builds a highest-rate and a lowest-rate entry for each rate item from the lines of several rate
 * sources. GetReferencableRateSourceLinesByItem first gathers the usable lines grouped by rate
 * item. GetCalculatedRateSources then picks the extremes per item, breaking ties by source name,
 * and fills any item without a usable line from the source named by the options'
 * OriginalValuesName. Display names combine the options' ContextName with the chosen source's
 * name.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Services.Calculators.RateSource
{
	public class RateSourceCalculator : IRateSourceCalculator
	{
		private readonly RateSourceCalculatorOptions _options;

		public RateSourceCalculator(RateSourceCalculatorOptions options)
		{
			_options = options;
		}

		public IReadOnlyDictionary<Guid, IReadOnlyList<IHaveRateSourceFields>> GetReferencableRateSourceLinesByItem(IReadOnlyList<IHaveRateSourceLines> rateSources, Guid excludedSourceId = default)
		{
			// Keeps only lines whose RateSourceId matches the source holding them and whose rate
			// is set and nonzero; with the default Guid.Empty, a source is excluded only if its
			// own id is empty.
			return rateSources
			   .Where(source => source.Id != excludedSourceId)
			   .SelectMany(source => source.Lines.Where(rateSourceLine => rateSourceLine.RateSourceId == source.Id && rateSourceLine.Rate != null && rateSourceLine.Rate != decimal.Zero))
			   .GroupBy(model => model.RateItemId)
			   .ToDictionaryWithCapacity(group => group.Key, group => (IReadOnlyList<IHaveRateSourceFields>)group.ToList());
		}

		public RateSourceCalculationModel GetCalculatedRateSources(IEnumerable<IHaveRateSourceLines> rateSources, Guid excludedSourceId = default)
		{
			List<IHaveRateSourceLines> rateSourceList = rateSources.ToList();
			IReadOnlyDictionary<Guid, IReadOnlyList<IHaveRateSourceFields>> rateSourceLines = GetReferencableRateSourceLinesByItem(rateSourceList, excludedSourceId);
			Dictionary<Guid, IReadOnlyCollection<CalculatedRateSource>> calculatedRateSources = new Dictionary<Guid, IReadOnlyCollection<CalculatedRateSource>>();

			// Maps each kept line's Id to the source given by its RateSourceId, so the tie-break
			// and the results below can find a line's source.
			Dictionary<Guid, IHaveRateSourceLines> rateSourcesByItem = rateSourceLines
			   .SelectMany(kvp => kvp.Value)
			   .GroupBy(rateSourceLine => rateSourceLine.Id)
			   .ToDictionaryWithCapacity(rateSourceLineGroup => rateSourceLineGroup.Key, rateSourceLineGroup => rateSourceList.First(source => source.Id == rateSourceLineGroup.First().RateSourceId));


			//Get the highest and lowest rate for each rate item and assign a CalculatedRateSource
			foreach (var rateSource in rateSourceLines)
			{
				// Groups from GroupBy are never empty, so First and Last always find an element.
				// For rates 12, 10 and 10 from sources B, C and A, the highest is 12 from B and
				// the lowest is 10 from A, because ties go to the source name that sorts first.
				IHaveRateSourceFields[] values = rateSource.Value.OrderByDescending(item => item.Rate).ToArray();

				IHaveRateSourceFields highestRate = values.First();
				IHaveRateSourceFields lowestRate = values.Last();

				IHaveRateSourceFields highestRateLine = values
					.Where(line => line.Rate == highestRate.Rate)
					.OrderBy(line => rateSourcesByItem[line.Id].Name)
					.First();

				IHaveRateSourceFields lowestRateLine = values.Where(line => line.Rate == lowestRate.Rate)
					.OrderBy(line => rateSourcesByItem[line.Id].Name)
					.First();

				List<CalculatedRateSource> rates = new List<CalculatedRateSource>(2)
				{
					CreateCalculatedRateSource(rateSourcesByItem[highestRateLine.Id], highestRateLine, CalculatedRateSourceType.Highest),
					CreateCalculatedRateSource(rateSourcesByItem[lowestRateLine.Id], lowestRateLine, CalculatedRateSourceType.Lowest)
				};

				calculatedRateSources.Add(rateSource.Key, rates);
			}


			//Takeoff fallback
			IHaveRateSourceLines takeOffRateSource = rateSourceList.First(source => source.Name == _options.OriginalValuesName);

			// For items with no usable line, both entries come from the take-off line, and a null
			// rate becomes zero through GetValueOrDefault.
			foreach (var rateSourceLine in takeOffRateSource.Lines.Where(line => !calculatedRateSources.ContainsKey(line.RateItemId)))
			{
				List<CalculatedRateSource> rates = new List<CalculatedRateSource>(2)
				{
					CreateCalculatedRateSource(takeOffRateSource, rateSourceLine, CalculatedRateSourceType.Highest),
					CreateCalculatedRateSource(takeOffRateSource, rateSourceLine, CalculatedRateSourceType.Lowest)
				};

				calculatedRateSources.Add(rateSourceLine.RateItemId, rates);
			}

			return new RateSourceCalculationModel(calculatedRateSources);
		}

		private CalculatedRateSource CreateCalculatedRateSource(IHaveRateSourceLines source, IHaveRateSourceFields line, CalculatedRateSourceType rateSourceType)
		{
			return new CalculatedRateSource
			{
				Rate = line.Rate.GetValueOrDefault(),
				RateSourceId = source.Id,
				RateSourceType = rateSourceType,
				DisplayName = GetCalculatedRateSourceName(source, rateSourceType)
			};
		}

		public string GetCalculatedRateSourceName(IHaveRateSourceLines source, CalculatedRateSourceType rateSourceType)
		{
			// Any type other than Highest is named Lowest. For example, Highest with ContextName
			// "Quote" and source "Supplier A" gives "Highest Quote (Supplier A - Calculated)".
			string type = rateSourceType == CalculatedRateSourceType.Highest ? "Highest" : "Lowest";

			return $"{type} {_options.ContextName} ({source.Name} - Calculated)";
		}

		public string GetCalculatedRateSourceName(IEnumerable<IHaveRateSourceLines> rateSources, Guid sourceId, CalculatedRateSourceType rateSourceType) => GetCalculatedRateSourceName(rateSources.First(source => source.Id == sourceId), rateSourceType);

		public static bool IsCalculatedRateSourceId(Guid id)
		{
			// Compares the id only against the two fixed ids in CommonConstants, not against any
			// source's own id.
			return id == CommonConstants.HighestRateSourceId || id == CommonConstants.LowestRateSourceId;
		}
	}
}
