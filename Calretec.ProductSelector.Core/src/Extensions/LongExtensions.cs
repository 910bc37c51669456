/*
 * Formats byte counts and second counts as short readable text for progress display.
 */
using System;

namespace Calretec.ProductSelector.Core.Extensions;

public static class LongExtensions
{
  public static string FormatBytes(
    this long bytes
  )
  {
    string[] sizes = ["GB", "MB", "KB", "Bytes"];

    // largest starts at 1024^3. For 5,000,000 bytes the GB test fails and the MB test passes, and
    // 5000000 / 1048576 ≈ 4.77 is rounded by the "##" format to "5 MB".
    long largest = (long)Math.Pow(1024, sizes.Length - 1);

    foreach (string size in sizes)
    {
      // Only values strictly above a unit qualify, so exactly 1024 bytes falls through to the
      // Bytes step and prints "1024 Bytes".
      if (bytes > largest)
        return $"{decimal.Divide(bytes, largest):##} {size}";

      largest /= 1024;
    }

    return "0 Bytes";
  }

  public static string FuzzyTimeRemaining(
    this long seconds
  )
  {
    // Below 15 seconds the exact count is shown, and up to 90 seconds values round up to fixed
    // steps. Above that, minutes are truncated: 150 seconds gives "2 minutes" and 4000 seconds (66
    // minutes) gives "about an hour".
    if (seconds < 15)
      return $"{seconds} seconds";

    if (seconds < 30)
      return "30 seconds";

    if (seconds < 40)
      return "40 seconds";

    if (seconds < 50)
      return "50 seconds";

    if (seconds < 90)
      return "a minute";

    long minutes = seconds / 60;

    if (minutes < 60)
      return $"{minutes} minutes";

    if (minutes < 90)
      return "about an hour";

    long hours = minutes / 60;

    // Only 90 minutes or more reach here, where 90–119 minutes divide to 1 hour, so this floor
    // makes them read "about 2 hours".
    if (hours < 2)
      hours = 2;

    return $"about {hours} hours";
  }
}
