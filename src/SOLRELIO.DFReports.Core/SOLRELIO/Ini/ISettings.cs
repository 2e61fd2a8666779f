namespace SOLRELIO.DFReports.Core.SOLRELIO.Ini;

/// <summary>
/// Marks a class whose public properties are saved as user or machine settings.
/// </summary>
public interface ISettings
{
}
