namespace SOLRELIO.DFReports.Core
{
    public enum OutputMode
    {
        /// <summary>
        /// Le format de sortie n'a pas encore été spécifié
        /// </summary>
        None = 0,

        /// <summary>
        /// Sortie dans un fichier Excel
        /// </summary>
        Excel = 1,

        /// <summary>
        /// Sortie dans le spouleur après copie du fichier excel
        /// </summary>
        FileSpooler = 2,
    }

    public enum XlsOrientation
    {
        /// <summary>
        /// Portrait is the zero value and therefore the default.
        /// </summary>
        Portrait,
        Landscape
    }
}
