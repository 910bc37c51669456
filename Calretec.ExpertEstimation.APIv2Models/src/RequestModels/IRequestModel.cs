namespace Calretec.ExpertEstimation.APIv2Models.RequestModels
{
    /// <summary>
    /// Marks the models bound from an API v2 request; the API query filters and the Swagger
    /// metadata take their parameters from its RequestMetadata properties.
    /// </summary>
    public interface IRequestModel
    {
    }
}
