using SOLRELIO.DFReports.Core.Extenders;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core
{
    /// <summary>
    /// Paramètre de type Date
    /// </summary>
    public class ReportParamDate : ReportParam<DateTime>
    {
        /// <summary>
        /// Format du paramètre Date
        /// </summary>
        public string Format { get; private set; }

        /// <summary>
        /// Contructeur Date
        /// </summary>
        /// <param name="index">position du paramètre</param>
        /// <param name="name">nom du paramètre</param>
        /// <param name="label">libellé du paramètre</param>
        /// <param name="format">format du paramètre</param>
        /// <param name="initialValue">valeur initiale affectée au paramètre</param>
        /// <param name="description">description du paramètre connu par le concepteur</param>
        /// <exception cref="FormatException">Valeur initiale non valide pour le paramètre</exception>
        public ReportParamDate(int index, string name, string label, string format, string initialValue, string description) : base(index, name, label, description)
        {
            try
            {
                // Format is stored before any parsing, so it is kept on the empty-value path as
                // well.
                Format = format;
                // A null or empty initial value means today's date.
                if (string.IsNullOrEmpty(initialValue))
                {
                    InitialValue = DateTime.Today;
                    Value = InitialValue;
                    return;
                }

                // The expected pattern is year-month-day, each part a number or a relative token.
                // For example, "y-m-1" is the first day of the current month and "ly-12-31" is the
                // last day of last year.
                var values = initialValue.Split('-');
                if (values.Length != 3)
                {
                    throw new FormatException(string.Format(Resources.ErrFormatDatePattern, initialValue));
                }

                // Any failure while parsing or building the date is reported as a pattern error.
                // The outer catch then wraps it again with the parameter name.
                try
                {
                    // Gestion de l'année              
                    var year = GetYear(values[0]);

                    //Gestion du mois
                    var month = GetMonth(values[1]);
                    // "lm" in January and "nm" in December step into the year before or after.
                    if (month == 0 && values[1] == "lm")
                    {
                        year--;
                        month = 12;
                    }
                    else if (month == 13 && values[1] == "nm")
                    {
                        year++;
                        month = 1;
                    }

                    //Gestion du jour
                    var day = GetDay(values[2]);

                    //Effet de bord de l'arythmetique des dates, on peut se retrouver avec des ordinaux avec le jour 30 d'un mois de 30 jours (etc)
                    var daysInMonth = DateTime.DaysInMonth(year, month);
                    // "ld" on the 1st and "nd" on the month's last day step into the month before or
                    // after.
                    var dayStep = (day == 0 && values[2] == "ld") || (day == daysInMonth + 1 && values[2] == "nd");
                    // Any other day past the end of the month is clamped. For example, "y-2-31" gives
                    // 28 or 29 February depending on the year.
                    if (day > daysInMonth && !dayStep)
                    {
                        day = daysInMonth;
                    }

                    InitialValue = dayStep ? new DateTime(year, month, 1).AddDays(day - 1) : new DateTime(year, month, day);
                    Value = InitialValue;
                }
                catch (Exception)
                {
                    throw new FormatException(string.Format(Resources.ErrFormatDatePattern, initialValue));
                }
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamInitialValue, name), ex);
            }
        }

        /// <summary>
        /// Retourne l'année calculée à partir de la valeur initiale
        /// </summary>
        /// <param name="initialYear">Valeur pour l'initialisation de l'année</param>
        /// <returns>Retourne l'année calculée</returns>
        private static int GetYear(string initialYear)
        {
            // The tokens y, ly and ny mean this year, last year and next year. Anything else must
            // parse as an integer.
            return initialYear switch
            {
                "y" => DateTime.Today.Year,
                "ly" => DateTime.Today.Year - 1,
                "ny" => DateTime.Today.Year + 1,
                _ => int.Parse(initialYear)
            };
        }

        /// <summary>
        /// Retourne le mois calculé à partir de la valeur initiale
        /// </summary>
        /// <param name="initialMonth">Valeur pour l'initialisation du mois</param>
        /// <returns>Retourne le mois calculé</returns>
        private static int GetMonth(string initialMonth)
        {
            // The tokens m, lm and nm mean this month, one less and one more. Anything else must
            // parse as an integer.
            return initialMonth switch
            {
                "m" => DateTime.Today.Month,
                "lm" => DateTime.Today.Month - 1,
                "nm" => DateTime.Today.Month + 1,
                _ => int.Parse(initialMonth)
            };
        }

        /// <summary>
        /// Retourne le jour calculé à partir de la valeur initiale
        /// </summary>
        /// <param name="initialDay">Valeur pour l'initialisation du jour</param>
        /// <returns>Retourne le jour calculé</returns>
        private static int GetDay(string initialDay)
        {
            // The tokens d, ld and nd mean today's day of month, one less and one more. Anything
            // else must parse as an integer.
            return initialDay switch
            {
                "d" => DateTime.Today.Day,
                "ld" => DateTime.Today.Day - 1,
                "nd" => DateTime.Today.Day + 1,
                _ => int.Parse(initialDay)
            };
        }

        /// <summary>
        /// Retourne la valeur du paramètre formatée
        /// </summary>
        /// <returns>retourne la date formatée</returns>
        /// <exception cref="FormatException">Valeur non valide pour le paramètre</exception>
        public override string ToString()
        {
            try
            {
                // Display uses the stored Format. Any failure is wrapped with the parameter name.
                return Value.Format(Format);
            }
            catch (Exception ex)
            {
                throw new FormatException(string.Format(Resources.ErrParamFormatValue, Name, ex.Message), ex);
            }
        }

        /// <summary>
        /// Retourne la valeur du paramètre au format invariant, utilisée dans la commande SQL
        /// </summary>
        /// <returns>retourne la date au format invariant (yyyy-MM-dd)</returns>
        public override string ToStringInvariant()
        {
            return Value.FormatInvariant();
        }
    }
}
