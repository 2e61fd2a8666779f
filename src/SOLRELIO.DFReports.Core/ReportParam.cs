using SOLRELIO.DFReports.Core.Properties;
using System.Globalization;

namespace SOLRELIO.DFReports.Core
{
    /// <summary>
    /// Classe abstraite gérant la définition d'un paramètre de rapport d'un basé sur un type générique
    /// le paramètre dispose d' une séquence, d'un libellé, d'une valeur initiale et d'un type de saisie (Text, Day, Month, Year, etc.)
    /// </summary>
    public abstract class ReportParam<T> : IReportParam
    {
        /// <summary>
        /// Ordre d'affichage du paramètre
        /// </summary>
        public int Index { get; protected set; }

        /// <summary>
        /// Nom du paramètre
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Libellé affiché à l'utilisateur dans un rapport pour plus d'information sur le paramètre
        /// </summary>
        public string Label { get; protected set; }

        /// <summary>
        /// Description détaillant le paramètre connu par le concepteur des rapports
        /// </summary>
        public string Description { get; protected set; }

        /// <summary>
        /// Valeur initiale déclarée au niveau du paramètre
        /// </summary>
        public T InitialValue { get; protected set; }

        /// <summary>
        /// Valeur actuelle du paramètre de type générique
        /// </summary>
        public virtual T Value { get; set; }

        #region IReportParam

        /// <summary>
        /// The explicit interface member exposes the typed value as object. For value types each
        /// read returns a new box.
        /// </summary>
        object IReportParam.Value => Value;

        #endregion

        #region constructeur

        /// <summary>
        /// Constructeur protégé passant par les informations principales d'un paramètre
        /// </summary>
        /// <param name="index">position du paramètre</param>
        /// <param name="name">nom du paramètre</param>
        /// <param name="label">libellé du paramètre</param>
        /// <param name="description">description du paramètre connu par le concepteur</param>
        public ReportParam(int index, string name, string label, string description)
        {
            // InitialValue and Value stay at default(T) here. Derived constructors assign them
            // after this runs.
            Index = index;
            Name = name;
            Label = label;
            Description = description;
        }

        #endregion

        #region public method

        /// <summary>
        /// Méthode surchargeable gérant la valeur actuelle du paramètre sous la forme d'une chaîne de caractère
        /// </summary>
        /// <returns>chaîne de caractère représentant la valeur du paramètre de type générique</returns>
        public override string ToString()
        {
            // A null Value gives an empty string through interpolation.
            return $"{Value}";
        }

        ///<summary>
        ///Méthode surchargeable gérant la valeur actuelle du paramètre sous la forme d'une chaîne de caractère
        ///précèdée du libellé du paramètre pour un affichage claire à l'utilisateur,
        ///Cette méthode prends en compte les informations de culture actuelle.
        ///</summary>
        /// <returns>chaîne de caractère représentant le libellé du paramètre de type générique</returns>
        public virtual string ToNameValueString()
        {
            // This goes through the virtual ToString, so subclass formatting and its
            // FormatException apply here too.
            var value = ToString();
            // The separator is added only when both parts are non-empty. For example, label "Qty"
            // and value "12" give "Qty : 12", while an empty label gives "12" alone.
            var sep = (!string.IsNullOrEmpty(Label) && !string.IsNullOrEmpty(value)) ? " : " : null;
            return Label + sep + value;
        }

        /// <summary>
        /// Convertit le paramètre de type générique en String prenant en Compte une CultureInfo.Invariant
        /// </summary>
        /// <returns></returns>
        public virtual string ToStringInvariant()
        {
            // This ignores any display format and the current culture. For example, a double 1.5
            // always gives "1.5", even under a culture that displays "1,5".
            return string.Format(CultureInfo.InvariantCulture, "{0}", Value);
        }

        #endregion
    }
}
