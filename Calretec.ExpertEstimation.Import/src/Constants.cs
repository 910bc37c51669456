namespace Calretec.ExpertEstimation.Import
{
    public static class Constants
    {
        /// <summary>
        /// Names given to the user-defined sort and grouping fields created on import; records
        /// matched by these names depend on the calvetro text.
        /// </summary>
        public const string UserDefineSort1Name = "Item Sort 1";
        public const string UserDefineSort2Name = "Item Sort 2";
        public const string UserDefineSort3Name = "Item Sort 3";
        public const string UserDefineItemGroupingName = "Item Grouping";
    }
}
