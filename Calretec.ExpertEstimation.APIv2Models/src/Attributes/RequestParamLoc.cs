namespace Calretec.ExpertEstimation.APIv2Models.Attributes
{
    /// <summary>
    /// Where a request parameter is bound from; the values are the Swagger "in" locations that
    /// RequestMetadataAttribute.Loc carries into the API documentation.
    /// </summary>
    public static class RequestParamLoc
    {
        public const string Query = "query";
        public const string Path = "path";
    }
}
