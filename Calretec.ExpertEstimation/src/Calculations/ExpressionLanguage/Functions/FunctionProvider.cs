/*
 * Discovers expression-language functions by reflection over the supplied assemblies and indexes
 * them by calculation context. The constructor builds every FunctionMetadata once, then filters
 * that array by context flag into one dictionary per context, keyed by the lowercased metadata
 * name. A name that occurs twice within one context makes construction throw, and not the later
 * lookup. The Resolve methods look a name up case-insensitively in their context's dictionary and
 * throw ParserException when it is absent, so a function only resolves in the contexts its flags
 * grant.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
	public class FunctionProvider : IFunctionProvider
	{
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _costEstimateFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _directCostScheduleFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _overheadCostScheduleFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _directCostScheduleSpreadFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _takeOffFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _resourceCalculationSheetFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _metricCalculationSheetFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _directCostScheduleEscalationFunctions;
		private readonly IReadOnlyDictionary<string, FunctionMetadata> _overheadCostScheduleEscalationFunctions;
		private readonly IEnumerable<FunctionMetadata> _allFunctions;

		public FunctionProvider(IEnumerable<FunctionContainingAssembly> functionContainingAssemblies)
		{
			// This is an array, so the nine filters below all enumerate the same metadata objects.
			// A metadata that carries several context flags is placed in several dictionaries.
			_allFunctions = CreateMetadatas(functionContainingAssemblies).ToArray();
			// HasFlag tests a single bit, so a metadata is added here whenever CostEstimate is
			// among its flags, whatever other flags it also has.
			_costEstimateFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.CostEstimate)));
			_directCostScheduleFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.DirectCostSchedule)));
			_directCostScheduleSpreadFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.DirectCostScheduleSpread)));
			_overheadCostScheduleFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.OverheadCostSchedule)));
			_takeOffFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.TakeOff)));
			_resourceCalculationSheetFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.ResourceCalculationSheet)));
			_metricCalculationSheetFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.MetricCalculationSheet)));
			_directCostScheduleEscalationFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.DirectCostScheduleEscalation)));
			_overheadCostScheduleEscalationFunctions = CreateDictionary(_allFunctions.Where(m => m.Contexts.HasFlag(FunctionMetadataContexts.OverheadCostScheduleEscalation)));
		}

		/// <summary>
		/// This exposes every discovered metadata. That includes those available only in the spread
		/// and escalation contexts, which have no public list property here.
		/// </summary>
		protected IEnumerable<FunctionMetadata> AllFunctions => _allFunctions;

		public IEnumerable<FunctionMetadata> CostEstimateFunctions => _costEstimateFunctions.Values;

		public IEnumerable<FunctionMetadata> DirectCostScheduleFunctions => _directCostScheduleFunctions.Values;

		public IEnumerable<FunctionMetadata> OverheadCostScheduleFunctions => _overheadCostScheduleFunctions.Values;

		public IEnumerable<FunctionMetadata> TakeOffFunctions => _takeOffFunctions.Values;

		public IEnumerable<FunctionMetadata> ResourceCalculationSheetFunctions => _resourceCalculationSheetFunctions.Values;

		public IEnumerable<FunctionMetadata> MetricCalculationSheetFunctions => _metricCalculationSheetFunctions.Values;

		private IEnumerable<FunctionMetadata> CreateMetadatas(
			IEnumerable<FunctionContainingAssembly> functionContainingAssemblies
		)
		{
			// Exported types that are abstract and sealed (the reflection form of a C# static
			// class) and whose names end in "Function" qualify. Each qualifying type gets a list
			// of names and a list of public static methods named Function, and the cross product
			// gives one metadata per name and method. Every metadata also receives the full name
			// list. Example: a type with two aliases and one Function method yields three
			// metadatas.
			return
				functionContainingAssemblies
					.SelectMany(fca => fca.Assembly.GetExportedTypes(), (fca, t) => new { fca, t })
					.Where(a => a.t.IsAbstract && a.t.IsSealed && a.t.Name.EndsWith("Function"))
					.Select(a => new { a, names = GetNames(a.t).ToArray() })
					.Select(a => new { a, methods = GetMethods(a.a.t) })
					.SelectMany(a => a.a.names, (a, n) => new { a, n })
					.SelectMany(a => a.a.methods, (a, m) => new FunctionMetadata(m, a.n, a.a.a.names))
					.ToArray();
		}

		private IReadOnlyDictionary<string, FunctionMetadata> CreateDictionary(
			IEnumerable<FunctionMetadata> metadatas
		)
		{
			var functionsDictionary = new Dictionary<string, FunctionMetadata>();
			foreach (var metadata in metadatas)
			{
				try
				{
					// Keys are lowercased, so "Sum" and "SUM" share a key. The second Add throws
					// ArgumentException, which is turned into the InvalidOperationException below.
					functionsDictionary.Add(metadata.Name.ToLowerInvariant(), metadata);
				}
				catch (ArgumentException)
				{
					throw new InvalidOperationException(
						"The function '{0}' is already registered".FormatWith(metadata.Name)
					);
				}
			}
			return functionsDictionary.AsReadOnly();
		}

		private IEnumerable<string> GetNames(Type type)
		{
			// Replace removes every occurrence of "Function", not only the suffix. For example,
			// "FunctionCountFunction" becomes "Count".
			yield return type.Name.Replace("Function", string.Empty);
			// Passing true includes alias attributes inherited from base types. Each alias becomes
			// an extra name alongside the type-derived one.
			foreach (FunctionAliasAttribute attribute in type
				.GetCustomAttributes(typeof(FunctionAliasAttribute), true))
			{
				yield return attribute.Alias;
			}
		}

		/// <summary>
		/// Overloads are not distinguished. Every public static method named Function is returned,
		/// and each becomes its own metadata under the same names.
		/// </summary>
		private System.Reflection.MethodInfo[] GetMethods(Type type) => type
			.GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
			.Where(c => c.Name == "Function")
			.ToArray();

		public FunctionMetadata ResolveCostEstimateFunction(string functionName) =>
			Resolve(functionName, _costEstimateFunctions);

		public FunctionMetadata ResolveDirectCostScheduleFunction(string functionName) =>
			Resolve(functionName, _directCostScheduleFunctions);

		public FunctionMetadata ResolveDirectCostScheduleSpreadFunction(string functionName) =>
			Resolve(functionName, _directCostScheduleSpreadFunctions);

		public FunctionMetadata ResolveOverheadCostScheduleFunction(string functionName) =>
			Resolve(functionName, _overheadCostScheduleFunctions);

		public FunctionMetadata ResolveTakeOffFunction(string functionName) =>
			Resolve(functionName, _takeOffFunctions);

		public FunctionMetadata ResolveResourceCalculationSheetFunction(string functionName) =>
			Resolve(functionName, _resourceCalculationSheetFunctions);

		public FunctionMetadata ResolveMetricCalculationSheetFunction(string functionName) =>
			Resolve(functionName, _metricCalculationSheetFunctions);

		public FunctionMetadata ResolveDirectCostScheduleEscalationFunction(string functionName) =>
			Resolve(functionName, _directCostScheduleEscalationFunctions);

		public FunctionMetadata ResolveOverheadCostScheduleEscalationFunction(
			string functionName
		) =>
			Resolve(functionName, _overheadCostScheduleEscalationFunctions);

		private FunctionMetadata Resolve(
			string functionName,
			IReadOnlyDictionary<string, FunctionMetadata> functions
		)
		{
			// The name is lowercased to match the dictionary keys, so functionName must not be
			// null. The error message below keeps the caller's original spelling.
			var normalizedFunctionName = functionName.ToLowerInvariant();
			if (functions.TryGetValue(normalizedFunctionName, out var metadata))
			{
				return metadata;
			}
			else
			{
				throw new Exceptions.ParserException(
					"The function '{0}' does not exist in this context.".FormatWith(functionName)
				);
			}
		}
	}
}
