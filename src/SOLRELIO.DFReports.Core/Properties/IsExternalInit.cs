namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets net48 compile the init accessors of ReportInfo.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
