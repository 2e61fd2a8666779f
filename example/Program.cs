// The library's short example: the desktop program's part, from a dossier to a built report, through Core.
// Usage: DFReportsExample <dossier> <user> <password> <report title> <Excel|FileSpooler> [spooler folder]
using Microsoft.Win32;
using SOLRELIO.DFReports.Core;
using SOLRELIO.DFReports.Core.Repository;

// Writes the dossier's connection and reports folder into the registry, then logs in through
// DfrContext. It lists the dossiers, the company and the reports, builds the report chosen by
// title into a unique .xlsx file, and opens it or copies it to the spooler. Bad arguments exit
// with 2, a refused login or any exception with 1, and success with 0.
const int SqlServerPort = 1433;

// Enum.TryParse here is case-sensitive and also accepts numeric text. None is refused, and
// FileSpooler needs the sixth argument, which is read only in that mode.
if (args.Length < 5 || !Enum.TryParse(args[4], out OutputMode mode) || mode == OutputMode.None || (mode == OutputMode.FileSpooler && args.Length < 6))
{
    Console.Error.WriteLine("usage: DFReportsExample <dossier> <user> <password> <report title> <Excel|FileSpooler> [spooler folder]");
    return 2;
}
string dossier = args[0], user = args[1], title = args[3];

// What SOLRELIOFac writes when it is installed: the dossier's connection, and its reports folder
// (this example's folder, which holds DFReports/).
string exampleDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
// CreateSubKey opens the key or creates it, so a second run just overwrites the connection string.
// That string aims at the local port above, with the dossier as Initial Catalog.
using (RegistryKey connections = Registry.CurrentUser.CreateSubKey(@"Software\Fictive Logiciels\SOLRELIOFac\Connections"))
    connections.SetValue(dossier, $"Provider=SQLOLEDB.1;Data Source=127.0.0.1,{SqlServerPort};Initial Catalog={dossier};User ID=sa;Password=sa;DataTypeCompatibility=80");
using (RegistryKey options = Registry.CurrentUser.CreateSubKey($@"Software\Fictive Logiciels\SOLRELIOFac\Settings\{dossier}\Options"))
    options.SetValue("UserReportsPath", exampleDir);

try
{
    var context = new DfrContext();
    Console.WriteLine("Dossiers: " + string.Join(", ", context.GetDossiersRegNames()));
    if (!context.Login(dossier, user, args[2]))
    {
        Console.Error.WriteLine($"Login refused for {user} on {dossier}.");
        return 1;
    }

    var paramSocRepo = new ParamSocRepository(context);
    var reports = new ReportRepository(paramSocRepo);
    Console.WriteLine("Company: " + paramSocRepo.Get()!.FullName);

    List<ReportInfo> list = reports.GetList().ToList();
    Console.WriteLine("Reports:");
    foreach (ReportInfo info in list)
        Console.WriteLine(info.IsValid ? "  " + info.Title : $"  {info.Title} (invalid: {info.Description.Split('\n')[0]})");

    // Only valid reports are matched, by exact title; the ArgumentException is caught below and
    // exits with 1.
    ReportInfo chosen = list.FirstOrDefault(r => r.IsValid && r.Title == title) ?? throw new ArgumentException($"No valid report titled \"{title}\".");
    ReportDef def = reports.GetReportDef(chosen.Id);
    Console.WriteLine("Parameters:");
    foreach (IReportParam param in def.Parameters) Console.WriteLine("  " + param.ToNameValueString());

    string file = reports.GetUniqueFilePathName(def.Name, "xlsx");
    reports.BuildReport(def, file, context.ConnectionString);
    Console.WriteLine("Report: " + file);

    if (mode == OutputMode.Excel) reports.ShellUri(file);
    else reports.CopyToSpooler(file, args[5]);
    AppLogger.LogInfo($"{def.Title}: {file} ({mode})");
    return 0;
}
catch (Exception ex)
{
    AppLogger.LogException(ex, title);
    Console.Error.WriteLine(ex);
    return 1;
}
