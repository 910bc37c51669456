/*
 * Adds alpha-adjusted copies of colour palettes to a DevExpress PaletteCollection. The public
 * extension first clones every palette already in the collection, using a fixed alpha and a name
 * ending in "60% Opacity". Only when addAllPalettes is true does it also add alpha-adjusted
 * palettes for each PredefinedColorCollections property whose name is not yet a palette name. The
 * predefined collections are read once by reflection into a lazily built dictionary that all
 * callers share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls.ColorPicker
{
    public static class PaletteExtensions
    {
        /// <summary>
        /// Built on first use from each public property of PredefinedColorCollections, keyed by
        /// property name. A value that is not a ColorCollection maps to null.
        /// ExecutionAndPublication runs the reflection once, even when first access is concurrent.
        /// </summary>
        private static readonly Lazy<Dictionary<string, ColorCollection>> _allColorCollections =
            new Lazy<Dictionary<string, ColorCollection>>(
                () => typeof(PredefinedColorCollections)
                    .GetProperties()
                    .Select(property => new
                    {
                        Name = property.Name,
                        ColorCollection = property.GetValue(null, null) as ColorCollection
                    })
                    .ToDictionaryWithCapacity(
                (property) => property.Name,
                (property) => property.ColorCollection)
                 , LazyThreadSafetyMode.ExecutionAndPublication);

        private static Dictionary<string, ColorCollection> GetAllColorCollections()
        {
            return _allColorCollections.Value;
        }

        public static void AddOpacityPalettesForPaletteCollection(
            this PaletteCollection paletteCollection,
            bool addAllPalettes = false)
        {
            // Runs before the name set is built, so the opacity copies just added are counted as
            // existing names too.
            paletteCollection.AddDefaultPalettes();
            if (addAllPalettes == false) return;

            // A predefined collection whose property name is already a palette name is skipped, so
            // no name is added twice. A palette with a null name puts null into the set.
            var existingPaletteNames = paletteCollection.Select(palette => palette.Name).ToHashSet();
            var colorCollections = GetAllColorCollections()
                .Where(colorCollection => !existingPaletteNames.Contains(colorCollection.Key))
                .ToArray();
            paletteCollection.AddOtherColorPalettes(colorCollections);
        }

        private static void AddDefaultPalettes(this PaletteCollection paletteCollection)
        {
            // Snapshot taken before the loop, because Add inside the loop grows the collection;
            // enumerating it live would also visit the copies being added.
            var originalPalettes = paletteCollection.ToArray();
            foreach (var existingColorPalette in originalPalettes)
            {
                var opacityAdjustedColours =
                    GetOpacityAdjustedColours(existingColorPalette.Colors);

                // A null name stays null; otherwise, for example, "Standard" becomes "Standard 60%
                // Opacity".
                var name = existingColorPalette.Name == null ? null : $"{existingColorPalette.Name} 60% Opacity";
                paletteCollection.Add(new CustomPalette(name, opacityAdjustedColours));
            }
        }

        private static void AddOtherColorPalettes(
            this PaletteCollection paletteCollection,
            IReadOnlyCollection<KeyValuePair<string, ColorCollection>> allCollections)
        {
            foreach (var colorCollection in allCollections.ToArray())
            {
                var opacityAdjustedColours = GetOpacityAdjustedColours(colorCollection.Value);
                paletteCollection.Add(new CustomPalette(colorCollection.Key, opacityAdjustedColours));
            }
        }

        /// <summary>
        /// Keeps each colour's R, G and B and replaces its alpha with opacity, so the source alpha
        /// is discarded. An empty list gives an empty list.
        /// </summary>
        private static List<Color> GetOpacityAdjustedColours(IList<Color> colors, byte opacity = 0x63)
        {
            return colors.Select(color => Color.FromArgb(opacity,
                color.R, color.G, color.B)).ToList();
        }
    }
}
