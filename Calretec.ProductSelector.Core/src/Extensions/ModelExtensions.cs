/*
 * Decides whether a component is the Shell by matching its name to "Shell" ignoring case; a null
 * component throws ArgumentNullException.
 */
using System;

using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.Core.Extensions;

public static class ModelExtensions
{
  public static bool IsShellComponent(
    this ComponentDescription component
  )
  {
    if (component is null)
      throw new ArgumentNullException(nameof(component));

    return component.Name.Equals("Shell", StringComparison.OrdinalIgnoreCase);
  }
}
