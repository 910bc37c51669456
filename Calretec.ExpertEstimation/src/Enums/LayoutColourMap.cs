/*
 * Fixed lookup from each listed layout element to the LayoutColour instance that supplies its
 * colour per colour profile; for example,
 * Map[LayoutElementColour.TypographyAlert].Profile(profileType) gives the Red formatting colour
 * for that profile.
 */
namespace Calretec.ExpertEstimation.Enums
{
    public static class LayoutColourMap
    {
        /// <summary>
        /// Wrapped in ReadOnlyDictionary so entries can't be changed after static initialization;
        /// indexing with an element that isn't listed throws KeyNotFoundException, so use
        /// TryGetValue where that can happen.
        /// </summary>
        public static readonly
            System.Collections.ObjectModel.ReadOnlyDictionary
                <LayoutElementColour, LayoutColour> Map =
                    new System.Collections.ObjectModel.ReadOnlyDictionary<LayoutElementColour, LayoutColour>(
                        new System.Collections.Generic.Dictionary<LayoutElementColour, LayoutColour>
                        {
                            { LayoutElementColour.LayoutAlert, LayoutColour.LayoutAlert },
                            { LayoutElementColour.LayoutNotice, LayoutColour.LayoutNotice },
                            { LayoutElementColour.TypographyDefault, LayoutColour.TypographyDefault },
                            { LayoutElementColour.TypographyAlert, LayoutColour.TypographyAlert },
                            { LayoutElementColour.TypographyNotice, LayoutColour.TypographyNotice },
                            { LayoutElementColour.TypographyCheck, LayoutColour.TypographyCheck },
                            { LayoutElementColour.TypographyFinished, LayoutColour.TypographyFinished },
                            { LayoutElementColour.TypographyUnfinished, LayoutColour.TypographyUnfinished },
                            { LayoutElementColour.FormulaHighlight, LayoutColour.FormulaHighlight },
                        }
                    );
    }
}
