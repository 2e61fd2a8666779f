/*
 * Holds the state of one dossier login. The constructor clears temporary files and creates the
 * data access object. Login then asks that object to check the credentials and, on success,
 * records the dossier name, its connection string and the user name.
 */
using SOLRELIO.DFReports.Core.DAL;

namespace SOLRELIO.DFReports.Core
{
    public class DfrContext : IDfrContext
    {
        private readonly DaoContext _contextDao;

        public bool IsAuthenticated { get; private set; }

        public string RegName { get; private set; } = string.Empty;

        public string ConnectionString { get; private set; } = string.Empty;

        public string UserName { get; private set; } = string.Empty;

        public DfrContext()
        {
            FileHelper.ClearTempFiles();
            _contextDao = new DaoContext();
        }

        public string[] GetDossiersRegNames() => _contextDao.GetDossierRegNames();

        public bool Login(string dossierRegName, string userName, string password)
        {
            // A failed login resets the flag, but RegName, ConnectionString and UserName keep
            // whatever an earlier successful login set.
            IsAuthenticated = _contextDao.Login(dossierRegName, userName, password);
            if (IsAuthenticated)
            {
                RegName = dossierRegName;
                ConnectionString = _contextDao.GetConnectionString(dossierRegName);
                UserName = userName;
                IsAuthenticated = true;
            }

            return IsAuthenticated;
        }
    }
}
