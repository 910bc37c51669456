/*
 * Builds a text path for an item in a parent-linked collection from a per-item path component, in
 * an array form or a by-id dictionary form that defaults to a backslash separator.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Utils
{
    public interface IPathExtractor<TItem>
      where TItem : IIdentifiable
                  , IHaveAParent
    {
      string GetItemPath(TItem item, TItem[] collection, Func<TItem, string> getPathComponent);
      string GetItemFullPath(TItem item, IReadOnlyDictionary<Guid, TItem> collection, Func<TItem, string> getPathComponent, string separator = @"\");
    }
}
