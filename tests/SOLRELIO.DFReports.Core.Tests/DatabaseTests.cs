/*
 * Drives Core's database work against SqlServerFixture, covering the registry's dossier list,
 * login, company parameters, the report list, and a built workbook checked cell by cell. It also
 * covers empty and failing reports and temp file names. Tests that delete registry keys or values
 * rewrite them with db.WriteRegistry in finally, so the other tests sharing the fixture still find
 * them.
 */
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using Microsoft.Win32;
using SOLRELIO.DFReports.Core.DAL;
using SOLRELIO.DFReports.Core.Repository;

namespace SOLRELIO.DFReports.Core.Tests;

/// <summary>
/// The database jobs, through Core's classes as the desktop program joins them, against the SQL
/// Server stand-in.
/// </summary>
public class DatabaseTests(SqlServerFixture db) : IClassFixture<SqlServerFixture>
{
    /// <summary>
    /// Fails the calling test at once if admin/secret is refused on the fixture's dossier.
    /// </summary>
    private static DfrContext LoggedIn()
    {
        var context = new DfrContext();
        Assert.True(context.Login(SqlServerFixture.Dossier, "admin", "secret"));
        return context;
    }

    private static ReportRepository Reports(DfrContext context) => new(new ParamSocRepository(context));

    [Fact]
    public void ListsDossiersAndNeedsSolrelioFacKeys()
    {
        // Expects exactly these two names, in this order.
        Assert.Equal(["Autre", SqlServerFixture.Dossier], new DfrContext().GetDossiersRegNames());

        // Without the base key, the DfrContext constructor itself throws
        // EntryPointNotFoundException with this message.
        Registry.CurrentUser.DeleteSubKeyTree(SqlServerFixture.BaseKey);
        try
        {
            var ex = Assert.Throws<EntryPointNotFoundException>(() => new DfrContext());
            Assert.Equal("Logiciel SOLRELIOFac n'est pas correctement installé.", ex.Message);
        }
        finally
        {
            db.WriteRegistry();
        }
    }

    [Fact]
    public void LogsInAgainstUtilisateurs()
    {
        DfrContext context = LoggedIn();
        Assert.Equal(SqlServerFixture.Dossier, context.RegName);
        Assert.Equal("admin", context.UserName);
        // Both strings go through SqlConnectionStringBuilder, so only keys and values are
        // compared, not their order or spacing.
        Assert.Equal(new SqlConnectionStringBuilder(db.ConnectionString).ConnectionString, new SqlConnectionStringBuilder(context.ConnectionString).ConnectionString);
        Assert.DoesNotContain("provider", context.ConnectionString, StringComparison.OrdinalIgnoreCase);

        // A wrong password, an unknown user and the user "invite" with an empty password are all
        // refused.
        Assert.False(new DfrContext().Login(SqlServerFixture.Dossier, "admin", "wrong"));
        Assert.False(new DfrContext().Login(SqlServerFixture.Dossier, "nobody", "secret"));
        Assert.False(new DfrContext().Login(SqlServerFixture.Dossier, "nobody", ""));
        Assert.False(new DfrContext().Login(SqlServerFixture.Dossier, "invite", ""));
    }

    [Fact]
    public void ReadsCompanyParameters()
    {
        ParamSoc paramSoc = new ParamSocRepository(LoggedIn()).Get()!;
        Assert.Equal(("FICT", "Fictive SA", 4321, "CPT;STK"), (paramSoc.Name, paramSoc.FullName, paramSoc.NumSerie, paramSoc.Modules));
        Assert.Equal((4, 3, 2), (paramSoc.NombreDecimalesPU, paramSoc.NumbreDecimalesQu, paramSoc.NombreDecimalesDeviseReference));
        Assert.Equal(Path.Combine(db.ReportsRoot, "DFReports"), paramSoc.DFReportPath);

        // With UserReportsPath gone, DFReportPath falls back to a DFReports folder beside Core's
        // assembly.
        using (RegistryKey options = Registry.CurrentUser.OpenSubKey($@"{SqlServerFixture.BaseKey}\Settings\{SqlServerFixture.Dossier}\Options", true)!)
            options.DeleteValue("UserReportsPath");
        try
        {
            string coreFolder = Path.GetDirectoryName(typeof(DfrContext).Assembly.Location)!;
            Assert.Equal(Path.Combine(coreFolder, "DFReports"), new ParamSocRepository(LoggedIn()).Get()!.DFReportPath);
        }
        finally
        {
            db.WriteRegistry();
        }
    }

    [Fact]
    public void ListsTheDossiersReports()
    {
        Assert.Equal(["Erreur SQL", "Sans données", "Ventes du mois"], Reports(LoggedIn()).GetList().Select(r => r.Title));
    }

    [Fact]
    public void BuildsAReport()
    {
        DfrContext context = LoggedIn();
        ReportRepository reports = Reports(context);
        ReportDef def = reports.GetReportDef(db.ReportFile("ventes"));
        string file = reports.GetUniqueFilePathName(def.Name, "xlsx");
        reports.BuildReport(def, file, context.ConnectionString);

        using var workbook = new XLWorkbook(file);
        IXLWorksheet sheet = workbook.Worksheet(1);
        // Maps cells A to E of a row to null when empty, double, DateTime or text, so that rows
        // compare with object arrays.
        object[] Row(int row) => sheet.Row(row).Cells(1, 5).Select(c => c.IsEmpty() ? null! : c.Value.IsNumber ? c.Value.GetNumber() : c.Value.IsDateTime ? c.Value.GetDateTime() : (object)c.Value.GetText()).ToArray();

        Assert.Equal("Fictive SA   -   Ventes du mois", sheet.Cell(1, 1).GetText());
        Assert.True(sheet.Cell(1, 1).Style.Font.Bold);
        // Rows 3 to 8 must hold the definition's parameters, so there must be exactly six of them.
        Assert.Equal(def.Parameters.Select(p => p.ToNameValueString()), Enumerable.Range(3, 6).Select(r => sheet.Cell(r, 1).GetText()));
        Assert.Equal("Du : 01/01/2026", sheet.Cell(4, 1).GetText());

        object[] header = ["Client", "DateVente", "Quantite", "Photo", "Montant"];
        Assert.Equal(header, Row(10));
        Assert.True(sheet.Cell(10, 1).Style.Font.Bold);
        Assert.Equal(["ACME", new DateTime(2026, 1, 10), 3.0, null!, 10.5], Row(11));
        // The photo column's cell stays empty while the picture is anchored at D11.
        Assert.Equal("D11", sheet.Pictures.Single().TopLeftCell.Address.ToString());
        Assert.Equal(["BETA", new DateTime(2026, 2, 1), 5.0, null!, 20.25], Row(12));
        Assert.Equal(("dd/mm/yyyy", "#,##0", "#,##0.00"), (sheet.Cell(11, 2).Style.NumberFormat.Format, sheet.Cell(11, 3).Style.NumberFormat.Format, sheet.Cell(11, 5).Style.NumberFormat.Format));
        Assert.False(sheet.Cell(11, 1).Style.Font.Bold);

        // The group subtotal adds quantities 3 + 5 = 8 and amounts 10.5 + 20.25 = 30.75. It is
        // followed by a blank row 14 and the header repeated at row 15 for the next group.
        Assert.Equal(["Sous-total", null!, 8.0, null!, 30.75], Row(13));
        Assert.True(sheet.Cell(13, 1).Style.Font.Bold && sheet.Cell(13, 3).Style.Font.Bold && sheet.Cell(13, 5).Style.Font.Bold);
        Assert.Equal("#,##0", sheet.Cell(13, 3).Style.NumberFormat.Format);
        Assert.True(sheet.Row(14).IsEmpty());
        Assert.Equal(header, Row(15));
        Assert.Equal(["GAMMA", new DateTime(2026, 3, 1), 7.0, null!, 1234.5], Row(16));

        // A second table of three columns follows at row 18, with its one data row at 19, the last
        // row used.
        Assert.Equal(["Client", "Remise", "Mode", null!, null!], Row(18));
        Assert.Equal(["ACME", 15.75, 2.0, null!, null!], Row(19));
        Assert.Equal(20, sheet.LastRowUsed()!.RowNumber() + 1);
    }

    [Fact]
    public void ReportsNoRowsAndSqlErrors()
    {
        DfrContext context = LoggedIn();
        ReportRepository reports = Reports(context);
        string file = reports.GetUniqueFilePathName("vide", "xlsx");
        reports.BuildReport(reports.GetReportDef(db.ReportFile("vide")), file, context.ConnectionString);
        using (var workbook = new XLWorkbook(file))
            Assert.Equal("Pas de liste d'états à afficher.", workbook.Worksheet(1).Cell(5, 1).GetText());

        // The SQL error surfaces as a SqlException carrying SQLite's message. The file name + "2"
        // keeps the target path new.
        var ex = Assert.Throws<SqlException>(() => reports.BuildReport(reports.GetReportDef(db.ReportFile("erreur")), file + "2", context.ConnectionString));
        Assert.Contains("no such table: Inconnue", ex.Message);
    }

    [Fact]
    public void NamesTempFilesAndClearsThemWithEachContext()
    {
        string file = Reports(LoggedIn()).GetUniqueFilePathName("Ventes", "xlsx");
        Assert.Equal(Path.Combine(Path.GetTempPath(), "DFReports"), Path.GetDirectoryName(file));
        // The name is the given one, an underscore and 12 digits, in %TEMP%\DFReports.
        Assert.Matches(new Regex(@"^Ventes_\d{12}\.xlsx$"), Path.GetFileName(file));

        File.WriteAllText(file, "x");
        // Creating any DfrContext empties that temp folder.
        new DfrContext();
        Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(file)!));
    }
}
