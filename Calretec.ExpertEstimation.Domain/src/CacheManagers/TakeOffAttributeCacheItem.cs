/*
 * Holds one cached take-off attribute: its id, its name and the project it belongs to.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.CacheManagers;
public class TakeOffAttributeCacheItem
{
    public Guid Id { get; set; }
    public string AttributeName { get; set; }
    public Guid ProjectId { get; set; }
}
