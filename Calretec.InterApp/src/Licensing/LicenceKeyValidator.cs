namespace Calretec.InterApp.Licensing
{
    /// <summary>
    /// Validates a licence key held by the client. The key scheme (the licence decoder) is not in
    /// this repository, so no key can be verified here: every key is refused and the licence check
    /// stays in force.
    /// </summary>
    public static class LicenceKeyValidator
    {
        public static bool Validate(string licenceKey)
        {
            return false;
        }
    }
}
