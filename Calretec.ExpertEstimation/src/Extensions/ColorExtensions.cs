using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Exceptions;
using System.Windows.Media;


namespace Calretec.ExpertEstimation.Extensions;

/// <summary>
/// Color extensions including parsing
/// </summary>
public static class ColorExtensions
{
    /// <summary>
    /// Gets the string representation for the specified color.
    /// </summary>
    /// <param name="value">The color value</param>
    /// <returns></returns>
    public static string GetString(this Color? value)
    {
        var result = string.Empty;
        if (value != null)
        {
            var col = value.Value;
            result = "{0}:{1}:{2}:{3}".FormatWith(col.A, col.R, col.G, col.B);
        }

        return result;
    }

    /// <summary>
    /// creates an xlColor from a color.
    /// </summary>
    /// <param name="color"></param>
    /// <returns>returns an int that can use in place of xlColor</returns>
    public static int ToArgbIntForXlColor(this Color color)
    {
        return System.BitConverter.ToInt32(new byte[] { color.B, color.G, color.R, color.A }, 0);
    }

    /// <summary>
    /// Gets the color from the specified string representation.
    /// </summary>
    /// <param name="value">The string representation of the color.</param>
    /// <returns></returns>
    public static Color? GetColor(this string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return null;

        try
        {
            // parse
            var parts = value.Split(':');
            if (parts.Length != 4)
            {
                throw new ExpertEstimationException("Could not convert highlight color '{0}'.".FormatWith(value));
            }

            // conver
            return Color.FromArgb(
                byte.Parse(parts[0]),
                byte.Parse(parts[1]),
                byte.Parse(parts[2]),
                byte.Parse(parts[3])
            );
        }
        catch
        {
            throw new ExpertEstimationException("Could not convert highlight color '{0}'.".FormatWith(value));
        }
    }

    /// <summary>
    /// Gets the serializable color.
    /// </summary>
    /// <param name="value">The color value</param>
    /// <returns></returns>
    public static SerializableColor GetSerializableColor(this string value)
    {
        return (SerializableColor)value.GetColor();
    }
}
