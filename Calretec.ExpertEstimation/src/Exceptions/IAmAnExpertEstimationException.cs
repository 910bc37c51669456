namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Marks an exception raised by Expert Estimation itself, whose message is meant for the user.
    /// </summary>
    public interface IAmAnExpertEstimationException
    {
    }
}
