namespace ByMeLib
{
    /// <summary>
    /// Reasons given where a code-analysis rule is suppressed.
    /// </summary>
    internal static class Justifications
    {
        public const string Melveto_0001 = "Any failure is traced and the operation goes on.";
        public const string Melveto_0006 = "Any failure is traced so the connection state stays consistent.";
    }
}
