/*
 * Parses a component name case-insensitively as InstallComponentType, so "shell" and "Shell" pick
 * the same engine. It returns the engine that declares that type.
 */
using System;
using System.Linq;
using Calretec.ProductSelector.Core.Enums;

namespace Calretec.ProductSelector.Core.Engine
{
  public static class InstallEngineComponentMatcher
  {
    public static IInstallEngine GetInstallEngine(
      IInstallEngine[] installEngines,
      string componentName
     )
    {
      if (installEngines is null)
        throw new ArgumentNullException(nameof(installEngines));

      // Names that do not parse throw NotSupportedException.
      if (!Enum.TryParse(componentName, true, out InstallComponentType installationType))
        throw new NotSupportedException("Component '" + componentName + "' is not supported.");

      // When several engines share a type, the first in the array wins; when none matches,
      // InvalidOperationException is thrown.
      IInstallEngine installEngine = installEngines.FirstOrDefault(item => item.InstallationType == installationType);

      if (installEngine == null)
        throw new InvalidOperationException("Unable to locate install engine for " + componentName + " component");

      return installEngine;
    }
  }
}
