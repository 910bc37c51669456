namespace Calretec.ExpertEstimation.ClientInfrastructure.Content
{
    /// <summary>
    /// Names of the view glyphs (icons under Content/Icons) that ribbon attributes take by
    /// nameof, so a renamed glyph shows up at compile time.
    /// </summary>
    public static class ViewResources
    {
        public const string RestoreLayout = "RestoreLayout";
    }
}
