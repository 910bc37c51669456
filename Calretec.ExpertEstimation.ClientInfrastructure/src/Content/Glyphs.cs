namespace Calretec.ExpertEstimation.ClientInfrastructure.Content
{
    /// <summary>
    /// Glyph names the ribbon actions name in [RibbonGlyph] (the icon file's name without its
    /// extension, as in [RibbonGlyph("CashFlowScenarioOptions")]).
    /// </summary>
    public static class Glyphs
    {
        public const string AddCategorySubfolder = "AddCategorySubfolder";
        public const string AddResource = "AddResource";
        public const string Check = "Check";
    }
}
