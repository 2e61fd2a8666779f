using SOLRELIO.DFReports.Core.Extenders;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core
{
    /// <summary>
    /// Paramètre de type booléen
    /// </summary>
    public class ReportParamBoolean : ReportParam<bool>
    {
        /// <summary>
        /// Constructeur booléen
        /// </summary>
        /// <param name="index">position du paramètre</param>
        /// <param name="name">nom du paramètre</param>
        /// <param name="label">libellé du paramètre</param>
        /// <param name="initialValue">valeur initiale affectée au paramètre</param>
        /// <param name="description">description du paramètre connu par le concepteur</param>
        /// <exception cref="FormatException">Valeur initiale non valide pour le paramètre</exception>
        public ReportParamBoolean(int index, string name, string label, string initialValue, string description) : base(index, name, label, description)
        {
            try
            {
                // Any parse failure is rethrown as a FormatException naming the parameter, with
                // the original as inner exception.
                InitialValue = BoolExtender.ParseInvariant(initialValue);
                // Value starts equal to InitialValue.
                Value = InitialValue;
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamInitialValue, name), ex);
            }
        }

        /// <summary>
        /// Méthode surchargée qui retourne la valeur du paramètre au format booléen
        /// </summary>
        /// <returns>
        /// Renvoie la valeur booléenne formatée
        /// </returns>
        /// <exception cref="FormatException">Valeur non valide pour le paramètre</exception>
        public override string ToString()
        {
            try
            {
                // Display text comes from the Format extension, not bool.ToString. Any failure is
                // wrapped with the parameter name.
                return Value.Format();
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamFormatValue, Name, ex.Message), ex);
            }
        }

        /// <summary>
        /// Retourne la valeur du paramètre au format invariant, utilisée dans la commande SQL
        /// </summary>
        /// <returns>retourne 1 ou 0</returns>
        public override string ToStringInvariant()
        {
            return Value.FormatInvariant();
        }
    }
}
