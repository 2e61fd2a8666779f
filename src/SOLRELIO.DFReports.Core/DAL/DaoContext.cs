/*
 * Reads the product's registry settings under the current user to list the configured dossiers,
 * find each dossier's SQL Server connection string and report folder, and check a user's password
 * against the dossier's database. The constructor opens the base key and its Connections subkey
 * once, and the later calls read through those two handles. Connection strings are stored in OLE
 * DB form, so GetConnectionString strips the OLE DB-only keywords before Login passes the result
 * to SqlConnection.
 */
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data.SqlClient;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.DAL
{
    class DaoContext
    {
        public const string SOLRELIOFAC_BASE_KEY = @"Software\Fictive Logiciels\SOLRELIOFac";

        private readonly RegistryKey _dfKey;
        private readonly RegistryKey _connectionsKey;

        /// <summary>
        /// Throws EntryPointNotFoundException with the not-configured message when the base key or
        /// Connections is absent, so no instance exists without both keys.
        /// </summary>
        public DaoContext()
        {
            _dfKey = Registry.CurrentUser.OpenSubKey(SOLRELIOFAC_BASE_KEY) ?? throw new EntryPointNotFoundException(Resources.SOLRELIOFacNotConfigured);
            _connectionsKey = _dfKey.OpenSubKey("Connections") ?? throw new EntryPointNotFoundException(Resources.SOLRELIOFacNotConfigured);
        }

        public string[] GetDossierRegNames()
        {
            // Each value name under Connections is one dossier name, and the list is sorted with
            // the default string comparer.
            return [.. _connectionsKey.GetValueNames().OrderBy(m => m)];
        }

        public bool Login(string dossierRegName, string username, string password)
        {
            using var dbConnection = new SqlConnection(GetConnectionString(dossierRegName));
            using var dbCommand = dbConnection.CreateCommand();

            // The lookup passes the user name as a parameter, and the stored value is then
            // compared in .NET with ordinal, case-sensitive string equality.
            dbCommand.CommandText = @"SELECT MotDePasse FROM Utilisateurs WHERE Utilisateur = @Username
";
            dbCommand.Parameters.AddWithValue("Username", username);

            dbConnection.Open();
            // An unknown user, or one with no stored password, is refused.
            return dbCommand.ExecuteScalar() is string ret && ret == password;
        }

        public string GetDFReportPath(string dossierRegName)
        {
            using RegistryKey? key = _dfKey.OpenSubKey($@"Settings\{dossierRegName}\Options\");
            // A missing Settings\<dossier>\Options key leaves the path null, which takes the same
            // fallback as an empty value.
            string userReportsPath = key != null ? (string)key.GetValue("UserReportsPath")! : null!;

            // Example: UserReportsPath D:\Etats gives D:\Etats\DFReports; without it, DFReports
            // sits beside the assembly that called this method.
            return string.IsNullOrEmpty(userReportsPath)
                ? Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location) ?? string.Empty, "DFReports")
                : Path.Combine(userReportsPath, "DFReports");
        }

        public string GetConnectionString(string dossierRegName)
        {
            // A dossier with no value under Connections throws NullReferenceException instead of
            // returning an empty string.
            string cs = (string)_connectionsKey.GetValue(dossierRegName) ?? throw new NullReferenceException("connectionString");
            return RemoveProvider(cs);
        }

        private static string RemoveProvider(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString)) return string.Empty;
            // The builder parses the OLE DB syntax. Removing Provider and DataTypeCompatibility
            // leaves keywords that SqlConnection accepts, since it rejects unknown ones, and
            // removing a key that is absent does nothing.
            var sb = new OleDbConnectionStringBuilder(connectionString);
            sb.Remove("provider");
            sb.Remove("datatypecompatibility");

            return sb.ConnectionString;
        }

    }
}
