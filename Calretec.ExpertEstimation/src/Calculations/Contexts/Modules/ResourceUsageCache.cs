/*
 * Stores resource usage dictionaries under freshly generated Guid keys and returns a reference
 * that later lets Get fetch the same dictionary. Set invokes the callback unconditionally, so
 * Proxy must be called with a callback before the first Set. Proxy returns the same instance and
 * replaces any callback registered earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;

namespace Calretec.ExpertEstimation.Calculations.Contexts.Modules;

public class ResourceUsageCache
{
    private Callback _afterSet;

    /// <summary>
    /// The outer key is the Guid generated in Set. The inner dictionary is the object the caller
    /// passed in, stored without copying.
    /// </summary>
    private readonly Dictionary<Guid, Dictionary<Guid, ResourceUsage>> _resourceUsageCache = new();

    public ResourceUsageCache Proxy(Callback callback)
    {
        _afterSet = callback;
        return this;
    }

    public Dictionary<Guid, ResourceUsage> Get(ResourceUsageReference reference)
    {
        if (reference == null || reference.ResourceUsageConstant == null)
        {
            throw new CalculationException("Resource usage reference cannot be null");
        }

        // Any Guid that Set did not generate on this instance is rejected.
        if (!_resourceUsageCache.ContainsKey(reference.ResourceUsageConstant))
        {
            throw new CalculationException("Resource usage reference is not valid");
        }

        return _resourceUsageCache[reference.ResourceUsageConstant];
    }

    public ResourceUsageReference Set(Dictionary<Guid, ResourceUsage> usage)
    {
        if (usage == null)
        {
            throw new CalculationException("Resource usage cannot be null");
        }

        // A new Guid per call means the same dictionary passed twice is stored under two different
        // keys.
        var resourceUsageConstant = Guid.NewGuid();
        _resourceUsageCache.Add(resourceUsageConstant, usage);

        // Counts the distinct resources across all usages, using the element type's equality. The
        // reference carries this count alongside the number of entries.
        var uniqueResourceResults = usage.Values.SelectMany(r => r.Resources).ToHashSet();
        var cacheKey =
            new ResourceUsageReference(resourceUsageConstant, usage.Count, uniqueResourceResults.Count);
        _afterSet(cacheKey);
        return cacheKey;
    }

    public delegate void Callback(ResourceUsageReference cacheKey);
}
