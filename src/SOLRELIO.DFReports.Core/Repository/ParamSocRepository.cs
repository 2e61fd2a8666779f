/*
 * Loads the company settings of the context's current dossier through ParamSocDao, and wraps any
 * failure in an error that names the entity.
 */
using SOLRELIO.DFReports.Core.DAL;
using SOLRELIO.DFReports.Core.Interfaces;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.Repository
{

    // Implementation concrète avec injection d'une instance de IDfrContext
    public class ParamSocRepository(IDfrContext context) : IParamSocRepository
    {
        private readonly IDfrContext _context = context;
        private readonly DAL.ParamSocDao _paramSocDao = new();

        public ParamSoc? Get()
        {
            try
            {
                // Each call reads the registry and queries the database again, because nothing is
                // cached.
                return _paramSocDao.Get(_context.RegName, _context.ConnectionString);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(Resources.ErrOpenEntity, Resources.ParamSoc), ex);
            }
        }

    }
}
