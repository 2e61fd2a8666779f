namespace SOLRELIO.DFReports.Core
{
    /// <summary>
    /// Paramètre de type chaîne de caractères
    /// </summary>
    public class ReportParamString : ReportParam<string>
    {
        /// <summary>
        /// Contructeur Chaîne de caractères
        /// </summary>
        /// <param name="index">position du paramètre</param>
        /// <param name="name">nom du paramètre</param>
        /// <param name="label">libellé du paramètre</param>
        /// <param name="initialValue">valeur initiale affectée au paramètre</param>
        /// <param name="description">description du paramètre connu par le concepteur</param>
        public ReportParamString(int index, string name, string label, string initialValue, string description) : base(index, name, label, description)
        {
            // The text is taken as is, with no parsing, so the value cannot make this constructor
            // throw. A null value displays as an empty string.
            InitialValue = initialValue;
            Value = initialValue;
        }
    }
}
