using SOLRELIO.DFReports.Core.Extenders;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core
{
    /// <summary>
    /// Paramètre de type entier
    /// </summary>
    public class ReportParamInt : ReportParam<long>
    {
        /// <summary>
        /// Format du paramètre
        /// </summary>
        public string Format { get; private set; }

        /// <summary>
        /// Constructeur Entier
        /// </summary>
        /// <param name="index">position du paramètre</param>
        /// <param name="name">nom du paramètre</param>
        /// <param name="label">libellé du paramètre</param>
        /// <param name="format">format du paramètre</param>
        /// <param name="initialValue">valeur initiale affectée au paramètre</param>
        /// <param name="description">description du paramètre connu par le concepteur</param>
        /// <exception cref="FormatException">Valeur initiale non valide pour le paramètre</exception>
        public ReportParamInt(int index, string name, string label, string format, string initialValue, string description) : base(index, name, label, description)
        {
            try
            {
                // Format is used only for display, so a bad format string surfaces in ToString,
                // not here.
                Format = format;
                // The value is stored as long, so whole values beyond int range are accepted. Any
                // parse failure becomes a FormatException naming the parameter, with the original
                // as inner exception.
                InitialValue = LongExtender.ParseInvariant(initialValue);
                Value = InitialValue;
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamInitialValue, name), ex);
            }
        }

        /// <summary>
        /// Retourne la valeur du paramètre formatée
        /// </summary>
        /// <returns>retourne l'entier formaté</returns>
        /// <exception cref="FormatException">Valeur non valide pour le paramètre</exception>
        public override string ToString()
        {
            try
            {
                // Format applies to display only. ToStringInvariant ignores it.
                return Value.Format(Format);
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamFormatValue, Name, ex.Message), ex);
            }
        }
    }
}
