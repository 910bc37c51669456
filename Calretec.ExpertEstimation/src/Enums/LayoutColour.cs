using System.Windows.Media;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// <see cref="Color"/> value for an element of the worksheet, bound to a specific
    /// colour profile.
    /// </summary>
    public class LayoutColour : Enumeration<LayoutColour>
    {
        /// <summary>
        /// Alert highlight background
        /// </summary>
        public static readonly LayoutColour LayoutAlert =
            new LayoutColour(
                1,
                nameof( LayoutAlert ),
                FormattingColour.LightRed
            );

        /// <summary>
        /// Notice highlight background
        /// </summary>
        public static readonly LayoutColour LayoutNotice =
            new LayoutColour(
                2,
                nameof( LayoutNotice ),
                FormattingColour.LightGreen
            );

        /// <summary>
        /// Normal text
        /// </summary>
        public static readonly LayoutColour TypographyDefault =
            new LayoutColour(
                3,
                nameof( TypographyDefault ),
                FormattingColour.Black
            );

        /// <summary>
        /// Alert text
        /// </summary>
        public static readonly LayoutColour TypographyAlert =
            new LayoutColour(
                4,
                nameof( TypographyAlert ),
                FormattingColour.Red
            );

        /// <summary>
        /// Notice text
        /// </summary>
        public static readonly LayoutColour TypographyNotice =
            new LayoutColour(
                5,
                nameof( TypographyNotice ),
                FormattingColour.Green
            );

        /// <summary>
        /// Check text
        /// </summary>
        public static readonly LayoutColour TypographyCheck =
            new LayoutColour(
                6,
                nameof( TypographyCheck ),
                FormattingColour.DeepRed
            );

        /// <summary>
        /// Finished highlight font
        /// </summary>
        public static readonly LayoutColour TypographyFinished =
            new LayoutColour(
                7,
                nameof( TypographyFinished ),
                FormattingColour.Blue
            );

        /// <summary>
        /// Unfinished highlight font
        /// </summary>
        public static readonly LayoutColour TypographyUnfinished =
            new LayoutColour(
                8,
                nameof( TypographyDefault ),
                FormattingColour.Black
            );

        /// <summary>
        /// Formula highlight
        /// </summary>
        public static readonly LayoutColour FormulaHighlight =
            new LayoutColour(
                9,
                nameof( FormulaHighlight ),
                FormattingColour.PaleOrange
            );

        /// <summary>
        /// The formatting colour
        /// </summary>
        private readonly FormattingColour _colour;


        /// <summary>
        /// Initialises a new instance of the <see cref="LayoutColour"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="colour">The colour.</param>
        private LayoutColour(
            int id,
            string name,
            FormattingColour colour
        ) : base(
            id,
            name
        )
        {
            // The FormattingColour is shared, not copied, so layout colours built on the same one
            // return identical colours for every profile.
            _colour = colour;
        }


        /// <summary>
        /// Gets the <see cref="Color"/> that correspondes to the specified
        /// colour profile.
        /// </summary>
        /// <param name="profileType">The colour profile.</param>
        /// <returns>The <see cref="Color"/> for the given profile.</returns>
        public Color Profile(
            DefaultColourProfileType profileType
        )
        {
            // Profile handling, including the fallback to the default colour, is done entirely by
            // the FormattingColour.
            return _colour.Profile( profileType );
        }
    }
}
