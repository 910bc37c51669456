/*
 * Defines a fixed set of formatting colours, held in static readonly fields, that callers can
 * resolve for a given colour-vision profile. Each colour passes an integer id and its name to the
 * Enumeration<FormattingColour> base, and builds its own read-only table mapping the four
 * DefaultColourProfileType keys to a Color. The constructor is private, so these fields are the
 * only instances there can be. Ids follow no declaration order: Green is declared second but uses
 * 8, and LightGreen uses 2. PaleOrange has an alpha of 77 in all four profiles, so it is drawn
 * partly transparent whichever profile is chosen.
 */
using System.Windows.Media;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Formatting colour enumeration.
    /// </summary>
    public sealed class FormattingColour : Enumeration<FormattingColour>
    {
        /// <summary>
        /// Blue
        /// </summary>
        public static readonly FormattingColour Blue =
            new FormattingColour(
                1,
                nameof( Blue ),
                Color.FromArgb( 255, 0, 0, 255 ),
                deuteranopia: Color.FromArgb( 255, 94, 94, 179 ),
                protanopia: Color.FromArgb( 255, 107, 107, 179 ),
                tritanopia: Color.FromArgb( 255, 0, 120, 157 )
            );

        /// <summary>
        /// Green
        /// </summary>
        public static readonly FormattingColour Green =
            new FormattingColour(
                8,
                nameof( Green ),
                Color.FromArgb( 255, 0, 97, 0 ),
                deuteranopia: Color.FromArgb( 255, 8, 123, 55 ),
                protanopia: Color.FromArgb( 255, 54, 86, 0 ),
                tritanopia: Color.FromArgb( 255, 19, 91, 43 )
            );

        /// <summary>
        /// Light Green
        /// </summary>
        public static readonly FormattingColour LightGreen =
            new FormattingColour(
                2,
                nameof( LightGreen ),
                Color.FromArgb( 255, 198, 239, 206 ),
                deuteranopia: Color.FromArgb( 255, 125, 229, 178 ),
                protanopia: Color.FromArgb( 255, 165, 196, 124 ),
                tritanopia: Color.FromArgb( 255, 141, 203, 168 )
            );

        /// <summary>
        /// Black
        /// </summary>
        public static readonly FormattingColour Black =
            new FormattingColour(
                3,
                nameof( Black ),
                Color.FromArgb( 255, 0, 0, 0 )
            );

        /// <summary>
        /// Red
        /// </summary>
        public static readonly FormattingColour Red =
            new FormattingColour(
                4,
                nameof( Red ),
                Color.FromArgb( 255, 156, 0, 6 ),
                deuteranopia: Color.FromArgb( 255, 255, 46, 12 ),
                protanopia: Color.FromArgb( 255, 205, 122, 138 ),
                tritanopia: Color.FromArgb( 255, 162, 57, 43 )
            );

        /// <summary>
        /// Deep Red
        /// </summary>
        public static readonly FormattingColour DeepRed =
            new FormattingColour(
                5,
                nameof( DeepRed ),
                Color.FromArgb( 255, 139, 0, 0 ),
                deuteranopia: Color.FromArgb( 255, 149, 149, 66 ),
                protanopia: Color.FromArgb( 255, 132, 132, 168 ),
                tritanopia: Color.FromArgb( 255, 200, 128, 139 )
            );

        /// <summary>
        /// Light Red
        /// </summary>
        public static readonly FormattingColour LightRed =
            new FormattingColour(
                6,
                nameof( LightRed ),
                Color.FromArgb( 255, 255, 199, 206 ),
                deuteranopia: Color.FromArgb( 255, 255, 143, 114 ),
                protanopia: Color.FromArgb( 255, 240, 189, 191 ),
                tritanopia: Color.FromArgb( 255, 209, 147, 134 )
            );

        /// <summary>
        /// Pale Orange
        /// </summary>
        public static readonly FormattingColour PaleOrange =
            new FormattingColour(
                7,
                nameof( PaleOrange ),
                Color.FromArgb( 77, 255, 165, 0 ),
                deuteranopia: Color.FromArgb( 77, 137, 137, 31 ),
                protanopia: Color.FromArgb( 77, 114, 114, 42 ),
                tritanopia: Color.FromArgb( 77, 214, 85, 109 )
            );

        /// <summary>
        /// The colour profiles
        /// </summary>
        private readonly
            System.Collections.ObjectModel.ReadOnlyDictionary
                <DefaultColourProfileType, Color> _profiles;


        /// <summary>
        /// Initialises a new instance of the <see cref="FormattingColour"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="colour">Default colour</param>
        /// <param name="deuteranopia">Deuteranopia colour profile</param>
        /// <param name="protanopia">Protanopia colour profile</param>
        /// <param name="tritanopia">Tritanopia colour profile</param>
        private FormattingColour(
            int id,
            string name,
            Color colour,
            Color? deuteranopia = null,
            Color? protanopia = null,
            Color? tritanopia = null
        ) : base(
            id,
            name
        )
        {
            // A missing profile colour falls back to the default colour, so all four profile keys
            // are always present. Black, for example, looks the same in every profile.
            _profiles = new System.Collections.ObjectModel.ReadOnlyDictionary<DefaultColourProfileType, Color>(
                new System.Collections.Generic.Dictionary<DefaultColourProfileType, Color>
                {
                    { DefaultColourProfileType.Default, colour },
                    { DefaultColourProfileType.Deuteranopia, deuteranopia.GetValueOrDefault( colour ) },
                    { DefaultColourProfileType.Protanopia, protanopia.GetValueOrDefault( colour ) },
                    { DefaultColourProfileType.Tritanopia, tritanopia.GetValueOrDefault( colour ) },
                }
            );
        }


        /// <summary>
        /// A DefaultColourProfileType outside the four stored entries raises KeyNotFoundException.
        /// </summary>
        public Color Profile(
            DefaultColourProfileType profileType
        )
        {
            // The lookup reads a table that the constructor filled and that cannot change
            // afterwards, so a given colour returns the same result for a profile on every call.
            // For example, Blue.Profile(Tritanopia) returns ARGB 255,0,120,157, while
            // Blue.Profile(Default) returns 255,0,0,255. Black passes no profile colours, so each
            // of its four keys yields 255,0,0,0.
            return _profiles[ profileType ];
        }
    }
}
