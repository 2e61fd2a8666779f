using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace SOLRELIO.DFReports.Core.Tests;

/// <summary>
/// Starts the SQL Server stand-in on a free loopback port, creates a dossier's tables through it and
/// writes SOLRELIOFac's registry keys for two dossiers; removes them all afterwards.
/// </summary>
public sealed class SqlServerFixture : IDisposable
{
    public const string BaseKey = @"Software\Fictive Logiciels\SOLRELIOFac";
    public const string Dossier = "Dossier1";

    private const string Script = @"
CREATE TABLE Utilisateurs (Utilisateur NVARCHAR(50), MotDePasse NVARCHAR(50));
INSERT INTO Utilisateurs VALUES ('admin', 'secret'), ('invite', NULL);
CREATE TABLE ParametresSociete (Ide INT, NomAbrege NVARCHAR(20), Denomination NVARCHAR(100), NumSerie INT, ModulesActives NVARCHAR(50));
INSERT INTO ParametresSociete VALUES (1, 'FICT', 'Fictive SA', 4321, 'CPT;STK');
CREATE TABLE Options (Ide INT, NombreDecimalesPU SMALLINT, NombreDecimalesQu SMALLINT, NombreDecimalesDeviseReference SMALLINT);
INSERT INTO Options VALUES (1, 4, 3, 2);
CREATE TABLE Ventes (Client NVARCHAR(50), DateVente DATETIME, Quantite INT, Photo VARBINARY(8000), Montant FLOAT, Actif BIT, IsSubTot BIT)
INSERT INTO Ventes VALUES ('ACME', '2026-01-10 00:00:00', 3, NULL, 10.5, 1, 0), ('BETA', '2026-02-01 00:00:00', 5, NULL, 20.25, 1, 0),
  ('GAMMA', '2026-03-01 00:00:00', 7, NULL, 1234.5, 0, 0), ('OLD', '2025-06-01 00:00:00', 9, NULL, 1, 1, 0)";

    /// <summary>
    /// A 1×1 PNG: ACME's photo.
    /// </summary>
    private static readonly byte[] Photo = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

    private readonly Process _server;

    public int Port { get; }

    /// <summary>
    /// The dossier's UserReportsPath: its reports stand in the DFReports folder below it.
    /// </summary>
    public string ReportsRoot { get; } = Path.Combine(Path.GetTempPath(), "DfrTests" + Guid.NewGuid().ToString("N"));

    public string ConnectionString => $"Data Source=127.0.0.1,{Port};Initial Catalog=Compta;User ID=sa;Password=sa";

    public SqlServerFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        string repo = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "SOLRELIODFReports.sln"))) repo = Path.GetDirectoryName(repo)!;
#if DEBUG
        const string configuration = "Debug";
#else
        const string configuration = "Release";
#endif
        string server = Path.Combine(repo, "stubs", "SqlServer", "bin", configuration, "net10.0", "SqlServer.dll");
        _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" {Port} \"{Path.Combine(ReportsRoot, "data")}\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        })!;
        _server.StandardOutput.ReadLine();

        using (var connection = new SqlConnection(ConnectionString))
        using (SqlCommand command = connection.CreateCommand())
        {
            connection.Open();
            command.CommandText = Script;
            command.ExecuteNonQuery();
            command.CommandText = "UPDATE Ventes SET Photo = @Photo WHERE Client = @Client";
            command.Parameters.AddWithValue("@Photo", Photo);
            command.Parameters.AddWithValue("@Client", "ACME");
            command.ExecuteNonQuery();
        }
        WriteReport("ventes", "Ventes du mois", @"
    <Client Type=""string"" Label=""Client"" InitialValue=""ACME"" />
    <Debut Type=""datetime"" Label=""Du"" Format=""dd/MM/yyyy"" InitialValue=""2026-1-1"" />
    <Min Type=""int"" Label=""Quantité minimale"" InitialValue=""2"" />
    <Taux Type=""number"" Label=""Taux"" InitialValue=""1.5"" />
    <Actif Type=""bool"" Label=""Actifs"" InitialValue=""1"" />
    <Mode Type=""options"" Label=""Mode"" InitialValue=""2""><Options><Option Label=""Résumé"" Value=""1"" /><Option Label=""Détail"" Value=""2"" /></Options></Mode>", @"
SELECT Client, DateVente, Quantite, Photo, Montant, IsSubTot FROM Ventes WHERE DateVente >= @Debut AND Quantite >= @min AND Actif = {Actif}
UNION ALL
SELECT 'Sous-total', NULL, SUM(Quantite), NULL, SUM(Montant), 1 FROM Ventes WHERE DateVente >= @Debut AND Quantite >= @Min AND Actif = {Actif}
UNION ALL
SELECT Client, DateVente, Quantite, Photo, Montant, IsSubTot FROM Ventes WHERE Actif = 0
SELECT Client, Montant * @Taux AS Remise, {Mode} AS Mode FROM Ventes WHERE Client = @Client AND DateVente >= '{Debut}'");
        WriteReport("vide", "Sans données", @"<Client Type=""string"" InitialValue=""L'Atelier"" />", "SELECT Client FROM Ventes WHERE Client = '{Client}'");
        WriteReport("erreur", "Erreur SQL", "", "SELECT * FROM Inconnue");
        WriteRegistry();
    }

    public string ReportFile(string name) => Path.Combine(ReportsRoot, "DFReports", name + ".xml");

    private void WriteReport(string name, string title, string parameters, string sql)
    {
        Directory.CreateDirectory(Path.Combine(ReportsRoot, "DFReports"));
        File.WriteAllText(ReportFile(name), $"<ReportDef><Name>{name}</Name><Title>{title}</Title><Parameters>{parameters}</Parameters><SqlCommand><![CDATA[{sql}]]></SqlCommand></ReportDef>");
    }

    /// <summary>
    /// Writes the keys anew, in place of whatever SOLRELIOFac's key held.
    /// </summary>
    public void WriteRegistry()
    {
        Registry.CurrentUser.DeleteSubKeyTree(BaseKey, false);
        using (RegistryKey connections = Registry.CurrentUser.CreateSubKey(BaseKey + @"\Connections"))
        {
            string cs = $"Provider=SQLOLEDB.1;{ConnectionString};DataTypeCompatibility=80";
            connections.SetValue(Dossier, cs);
            connections.SetValue("Autre", cs.Replace("Compta", "Autre"));
        }
        using RegistryKey options = Registry.CurrentUser.CreateSubKey($@"{BaseKey}\Settings\{Dossier}\Options");
        options.SetValue("UserReportsPath", ReportsRoot);
    }

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(BaseKey, false);
        _server.Kill();
        _server.WaitForExit();
        Directory.Delete(ReportsRoot, true);
    }
}
