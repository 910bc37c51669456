namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Asks whether a value (e.g. a name) is still free; the handler that owns the values answers
    /// in IsUnique.
    /// </summary>
    public abstract class IsTargetValueUniqueClientRequest<T> : ClientRequestBase
    {
        protected IsTargetValueUniqueClientRequest(T targetValue)
        {
            TargetValue = targetValue;
        }

        public T TargetValue { get; }

        public bool IsUnique { get; set; }
    }
}
