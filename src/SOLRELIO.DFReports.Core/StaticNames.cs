namespace SOLRELIO.DFReports.Core;

/// <summary>
/// Static names
/// </summary>
// ReSharper disable once InconsistentNaming
public static class StaticNames
{
	/// <summary>
	/// Name of  DFReports log
	/// </summary>
	public static readonly String LogName = "Application";

	/// <summary>
	/// Event Source Name
	/// </summary>
	// ReSharper disable once InconsistentNaming
	public static readonly String EventSource = "SOLRELIO DFReports";

	/// <summary>
	/// Application Name
	/// </summary>
	public static readonly String AppName = "DFReports";
}
