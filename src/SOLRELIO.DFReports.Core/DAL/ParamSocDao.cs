/*
 * Builds a ParamSoc from the dossier's report folder, read from the registry, and from two
 * single-row queries sent as one batch. The first gives the company identity from
 * ParametresSociete and the second gives decimal counts from Options, both on row Ide = 1.
 */
using System.Data.SqlClient;

namespace SOLRELIO.DFReports.Core.DAL
{
    internal class ParamSocDao
    {
        public ParamSoc Get(string dossierRegName, string connectionString)
        {
            // An empty name is rejected as well, also with ArgumentNullException.
            if (string.IsNullOrEmpty(dossierRegName)) throw new ArgumentNullException(nameof(dossierRegName));

            var context = new DaoContext();
            string dfReportPath = context.GetDFReportPath(dossierRegName);

            using var dbConnection = new SqlConnection(connectionString);
            dbConnection.Open();

            using SqlCommand dbCommand = dbConnection.CreateCommand();
            dbCommand.CommandText = @"SELECT NomAbrege, Denomination, NumSerie, ModulesActives FROM ParametresSociete WHERE Ide = 1
SELECT NombreDecimalesPU, NombreDecimalesQu, NombreDecimalesDeviseReference FROM Options WHERE Ide = 1";

            using SqlDataReader reader = dbCommand.ExecuteReader();
            var ret = new ParamSoc();

            // With no ParametresSociete row, the object is returned with its defaults and no
            // DFReportPath. A NULL column makes its cast throw.
            if (reader.Read())
            {
                ret.Name = (string)reader["NomAbrege"];
                ret.FullName = (string)reader["Denomination"];
                ret.NumSerie = (int)reader["NumSerie"];
                ret.Modules = (string)reader["ModulesActives"];
                ret.DFReportPath = dfReportPath;

                // The decimal counts are read only when the first row exists, and they keep their
                // defaults if the Options row is missing.
                if (reader.NextResult() && reader.Read())
                {
                    ret.NombreDecimalesPU = (short)reader["NombreDecimalesPU"];
                    ret.NumbreDecimalesQu = (short)reader["NombreDecimalesQu"];
                    ret.NombreDecimalesDeviseReference = (short)reader["NombreDecimalesDeviseReference"];
                }
            }

            return ret;
        }
    }
}
