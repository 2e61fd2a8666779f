/*
 * Tests how ReportDefDao turns definition XML into typed parameters, formats their values, rejects
 * broken files and lists a folder's definitions. Each test class instance gets a fresh GUID-named
 * folder, created in the constructor and deleted in Dispose. Write wraps the content in a
 * ReportDef root element, and WriteParams adds a fixed Name, Title and SqlCommand so only the
 * parameters vary.
 */
using System.Globalization;
using SOLRELIO.DFReports.Core.DAL;

namespace SOLRELIO.DFReports.Core.Tests;

/// <summary>
/// Report definitions: XML files with a Name, a Title, typed Parameters and a SqlCommand.
/// </summary>
public sealed class ReportDefDaoTests : IDisposable
{
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "DfrDefs" + Guid.NewGuid().ToString("N"));

    public ReportDefDaoTests()
    {
        Directory.CreateDirectory(_dir);
        // Fixes the culture so that numeric formats such as "0.00" give "1.50" on any machine.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
    }

    public void Dispose() => Directory.Delete(_dir, true);

    private string Write(string file, string content)
    {
        string path = Path.Combine(_dir, file + ".xml");
        File.WriteAllText(path, "<ReportDef>" + content + "</ReportDef>");
        return path;
    }

    private string WriteParams(string parameters) => Write("def", $"<Name>n</Name><Title>t</Title><Parameters>{parameters}</Parameters><SqlCommand>SELECT 1</SqlCommand>");

    [Fact]
    public void LoadsEveryParameterType()
    {
        ReportDef def = ReportDefDao.GetReportDef(Write("ventes", @"<Name>ventes</Name><Title>Ventes</Title><Parameters>
  <Client Type=""String"" Label=""Client"" InitialValue=""ACME"" Description=""Code client"" />
  <Debut Type=""datetime"" Label=""Du"" Format=""dd/MM/yyyy"" InitialValue=""2024-2-31"" />
  <Nombre Type=""long"" Label=""Nombre"" Format=""000"" InitialValue=""42"" />
  <Taux Type=""float"" Label=""Taux"" Format=""0.00"" InitialValue=""1.5"" />
  <Actif Type=""boolean"" Label=""Actifs"" InitialValue=""true"" />
  <Inactif Type=""bool"" InitialValue=""0"" />
  <Mode Type=""options"" Label=""Mode"" InitialValue=""2""><Options><Option Label=""Résumé"" Value=""1"" /><Option Label=""Détail"" Value=""2"" /></Options></Mode>
</Parameters><SqlCommand>SELECT * FROM Ventes</SqlCommand>"));

        Assert.Equal(("ventes", "Ventes", "SELECT * FROM Ventes"), (def.Name, def.Title, def.SqlCommand));
        Assert.Equal(["Client", "Debut", "Nombre", "Taux", "Actif", "Inactif", "Mode"], def.Parameters.Select(p => p.Name));
        Assert.Equal("Code client", def.Parameters[0].Description);
        // Each Type gives its own value type: string, DateTime, long, double, bool, and an int for
        // options. Type names match in any case and under aliases ("boolean", "bool"). Day 31 of
        // month 2 is clamped to the month's last day, 29 in a leap year, and "0" reads as false.
        Assert.Equal(["ACME", new DateTime(2024, 2, 29), 42L, 1.5, true, false, 2], def.Parameters.Select(p => p.Value));
        // The shown form is "Label : value" with the Format applied. Bools show as Oui or Non, a
        // parameter without a Label shows only its value, and an options parameter shows the label
        // of the selected option.
        Assert.Equal(["Client : ACME", "Du : 29/02/2024", "Nombre : 042", "Taux : 1.50", "Actifs : Oui", "Non", "Mode : Détail"], def.Parameters.Select(p => p.ToNameValueString()));
        // The invariant form ignores Format: dates are yyyy-MM-dd, bools are 1 or 0, and numbers
        // use invariant digits.
        Assert.Equal(["ACME", "2024-02-29", "42", "1.5", "1", "0", "2"], def.Parameters.Select(p => p.ToStringInvariant()));
    }

    [Fact]
    public void ComputesRelativeDates()
    {
        DateTime today = DateTime.Today;
        // Relative tokens per part: y is this year and ly last year; m is this month, lm the
        // previous and nm the next; d is today, ld the day before and nd the day after. Day 31 in
        // month 2 is clamped, and a missing InitialValue gives today.
        ReportDef def = ReportDefDao.GetReportDef(WriteParams(@"<A Type=""datetime"" InitialValue=""y-m-1"" /><B Type=""datetime"" InitialValue=""ly-12-31"" />
<C Type=""datetime"" InitialValue=""y-2-31"" /><D Type=""datetime"" />
<E Type=""datetime"" InitialValue=""y-lm-d"" /><F Type=""datetime"" InitialValue=""y-nm-d"" /><G Type=""datetime"" InitialValue=""y-m-ld"" /><H Type=""datetime"" InitialValue=""y-m-nd"" />"));
        Assert.Equal([new DateTime(today.Year, today.Month, 1), new DateTime(today.Year - 1, 12, 31),
            new DateTime(today.Year, 2, DateTime.DaysInMonth(today.Year, 2)), today,
            today.AddMonths(-1), today.AddMonths(1), today.AddDays(-1), today.AddDays(1)], def.Parameters.Select(p => p.Value));
    }

    [Fact]
    public void NamesTheParameterWhoseFormatFails()
    {
        // A lone "%" is not a valid custom date format. The failure surfaces only when formatting,
        // and its message names the parameter D.
        IReportParam param = ReportDefDao.GetReportDef(WriteParams(@"<D Type=""datetime"" Format=""%"" InitialValue=""2024-1-1"" />")).Parameters[0];
        var ex = Assert.Throws<FormatException>(() => param.ToNameValueString());
        Assert.Equal("Erreur dans la propriété D du paramètre. Chaîne de format de date incorrecte : %", ex.Message);
    }

    [Theory]
    [InlineData(@"<Name>n</Name><Title>t</Title><Parameters><P Type=""money"" /></Parameters>")]
    [InlineData(@"<Name>n</Name><Title>t</Title><Parameters><P Type=""string"" Format=""0"" /></Parameters>")]
    [InlineData(@"<Name>n</Name><Title>t</Title><Parameters><P Type=""bool"" Format=""0"" /></Parameters>")]
    [InlineData(@"<Name>n</Name><Title>t</Title><Parameters><P Type=""int""><Options><Option Label=""a"" Value=""1"" /></Options></P></Parameters>")]
    [InlineData(@"<Name>n</Name><Title>t</Title><Parameters><P Type=""int"" InitialValue=""abc"" /></Parameters>")]
    [InlineData(@"<Name>n</Name><Title>t</Title><Parameters><P Type=""datetime"" InitialValue=""2024-13"" /></Parameters>")]
    [InlineData(@"<Title>t</Title><Parameters />")]
    [InlineData(@"<Name>n</Name><Parameters />")]
    [InlineData(@"<Name>n</Name><Title>t</Title>")]
    public void RejectsABrokenDefinitionNamingItsFile(string content)
    {
        string file = Write("broken", content);
        var ex = Assert.Throws<ApplicationException>(() => ReportDefDao.GetReportDef(file));
        Assert.Equal($"Erreur de lecture du fichier {file}.", ex.Message);
    }

    [Fact]
    public void ListsDefinitionsByTitle()
    {
        Write("b", "<Name>b</Name><Title>Ventes</Title>");
        Write("a", "<Name>a</Name><Title>Achats</Title>");
        // This file has no Title, so it must still be listed, but as invalid.
        Write("Z", "<Name>z</Name>");

        List<ReportInfo> list = ReportDefDao.GetList(_dir).ToList();
        // The list is sorted by title. The invalid entry, which has no Title, shows its file name
        // "Z" instead of its Name "z".
        Assert.Equal(["Achats", "Ventes", "Z"], list.Select(r => r.Title));
        Assert.Equal([Path.Combine(_dir, "a.xml"), "a"], new[] { list[0].Id, list[0].Name });
        // The two entries without Parameters or SqlCommand still count as valid here, so the
        // listing checks less than GetReportDef does.
        Assert.Equal([true, true, false], list.Select(r => r.IsValid));
        Assert.Contains("Erreur XML, la balise Title n'existe pas.", list[2].Description);

        // A folder that does not exist gives an empty list rather than an exception.
        Assert.Empty(ReportDefDao.GetList(Path.Combine(_dir, "missing")));
    }
}
