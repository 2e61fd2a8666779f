/*
 * Gives callers one entry point for listing and loading report definitions, building a report
 * file, and handing files to the shell or a spool folder. The report folder and the company
 * settings come from ParamSocRepository on each call, so every listing or build reads the registry
 * and the database again. The file operations go straight to FileHelper.
 */
using SOLRELIO.DFReports.Core.DAL;
using SOLRELIO.DFReports.Core.Interfaces;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.Repository
{
    public class ReportRepository(ParamSocRepository paramSocRepo) : IReportRepository
    {
        private readonly ParamSocRepository _paramSocRepo = paramSocRepo;

        public IEnumerable<ReportInfo> GetList()
        {
            try
            {
                // A failure to load the company settings surfaces here and is wrapped as a
                // report-list error.
                return ReportDefDao.GetList(_paramSocRepo.Get()!.DFReportPath);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(Resources.ErrOpenEntity, Resources.ReportList), ex);
            }
        }

        public ReportDef GetReportDef(string file)
        {
            try
            {
                return ReportDefDao.GetReportDef(file);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format(Resources.ErrOpenEntity, Resources.Report), ex);
            }
        }

        public string GetUniqueFilePathName(string baseName, string extension)
        {
            return FileHelper.GetUniqueFilePathName(baseName, extension);
        }

        /// <summary>
        /// The connection string is the caller's own, separate from the one ParamSocRepository uses
        /// to read the company settings.
        /// </summary>
        public void BuildReport(ReportDef reportDef, string fileName, string connectionString)
        {
            ReportBuilder builder = new()
            {
                ParamSoc = _paramSocRepo.Get(),
                Title = reportDef.Title,
                Parameters = reportDef.Parameters,
                SqlCommand = reportDef.SqlCommand
            };
            builder.Execute(connectionString, fileName);
        }

        public void ShellUri(string uri)
        {
            FileHelper.ShellUri(uri);
        }

        public void CopyToSpooler(string fileName, string outputDir)
        {
            // Existing files are kept, and the copy gets a "copie(n)" name instead.
            FileHelper.CopyFile(fileName, outputDir);
        }
    }
}
