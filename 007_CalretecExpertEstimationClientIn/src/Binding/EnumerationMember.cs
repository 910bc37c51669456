namespace Calretec.ExpertEstimation.ClientInfrastructure.Binding
{
    /// <summary>
    /// One choice of an enum-backed combo box: the value and the text shown for it.
    /// </summary>
    public class EnumerationMember
    {
        public string Description { get; set; }

        public object Value { get; set; }

        public override string ToString() => Description;
    }
}
