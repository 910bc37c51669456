namespace Calretec.ExpertEstimation.ClientInfrastructure.Storage
{
    /// <summary>
    /// Marks a stored model whose public read-write properties are written and read back through
    /// XML serialization, so it needs a public parameterless constructor and its property names
    /// are its stored format.
    /// </summary>
    public interface ImXmlSerializable
    {
    }
}
