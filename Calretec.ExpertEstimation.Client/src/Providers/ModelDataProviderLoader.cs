/*
 * Loads the project's model data providers in a fixed order and times the run. Any
 * IResourceProvider is loaded first, and every other provider follows in the order the sequence
 * yields them. The cancellation source is checked between providers, and a cancelled run returns
 * false. Two reflection helpers look at a provider type's public constructors to see which other
 * model data providers it takes as parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public static class ModelDataProviderLoader
    {
        /// <summary>
        /// Load all <see cref="IProjectModelDataProvider"/> instances to get them ready for model data.
        /// </summary>
        /// <param name="dataProviders">All Model Data Provider instances.</param>
        /// <returns>True/False - whether the providers have been loaded or not.</returns>
        public static bool LoadProviders(IEnumerable<IProjectModelDataProvider> dataProviders, CancellationTokenSource cancellationTokenSource)
        {
            var sw = Stopwatch.StartNew();

            // Only the first IResourceProvider found is loaded ahead of the rest; any further one
            // is loaded in the loop.
            IProjectModelDataProvider resourceProvider = dataProviders.FirstOrDefault(p => p is IResourceProvider);
            resourceProvider?.Load(cancellationTokenSource.Token);

            foreach (IProjectModelDataProvider provider in dataProviders)
			{
				// Compares references, so the provider already loaded above is not loaded a second
				// time.
				if (provider != resourceProvider)
				{
					Log.Verbose("[MDPL]Loading {provider}...", provider.GetType().Name);

					// Stops before starting the next provider, so a provider that has begun
					// loading is never cut short here, and the timing is not logged.
					if (cancellationTokenSource.IsCancellationRequested) { return false; }
					provider.Load(cancellationTokenSource.Token);
				}
			}

			sw.Stop();
            Log.Debug("[MDPL] - Model Data loaded in {ElapsedTime}ms", sw.ElapsedMilliseconds);

            return true;
        }

        private static bool RequiredProvidersLoaded(Type providerType, IEnumerable<IProjectModelDataProvider> loadedProviders)
        {
            // Gathers provider-typed parameters from all public constructors. A type whose
            // constructors take none passes, because All is true on an empty set.
            bool allRequirementsMatch = 
              providerType.GetConstructors()
                          .SelectMany(c => c.GetParameters()
                                            .Where(p => typeof(IProjectModelDataProvider).IsAssignableFrom(p.ParameterType))
                                            .Select(p => p.ParameterType))
                          .Distinct()
                          .All(pt => loadedProviders.Any(pt.IsInstanceOfType));

            return allRequirementsMatch;
        }

        public static bool DoesNotRelyOnModelDataProviders(Type providerType)
        {
            if (!typeof(IProjectModelDataProvider).IsAssignableFrom(providerType))
            {
                throw new ArgumentException("Type provided is not a suitable Model Data Provider type.", nameof(providerType));
            }

            // Returns true only when no public constructor has a parameter assignable to
            // IProjectModelDataProvider.
            return !providerType.GetConstructors().Any(c => c.GetParameters().Any(p => typeof(IProjectModelDataProvider).IsAssignableFrom(p.ParameterType)));
        }
    }
}
