namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// One named value passed with a <see cref="ViewClientRequest"/>.
    /// </summary>
    public class ViewRequestParameter
    {
        public ViewRequestParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
