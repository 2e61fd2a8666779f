/*
 * Exposes the current dossier, its connection string and its user, along with dossier listing and
 * login.
 */
namespace SOLRELIO.DFReports.Core
{
    public interface IDfrContext
    {
        string RegName { get; }
        string ConnectionString { get; }
        string UserName { get; }
        string[] GetDossiersRegNames();
        bool Login(string dossierRegName, string userName, string password);
    }
}
