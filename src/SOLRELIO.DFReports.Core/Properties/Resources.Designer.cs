namespace SOLRELIO.DFReports.Core.Properties {
    using System;
    
    
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SOLRELIO.DFReports.Core.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Logiciel SOLRELIOFac n&apos;est pas correctement installé..
        /// </summary>
        internal static string SOLRELIOFacNotConfigured {
            get {
                return ResourceManager.GetString("SOLRELIOFacNotConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur booléenne incorrecte : {0}.
        /// </summary>
        internal static string ErrFormatBool {
            get {
                return ResourceManager.GetString("ErrFormatBool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur date incorrecte : {0}.
        /// </summary>
        internal static string ErrFormatDate {
            get {
                return ResourceManager.GetString("ErrFormatDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La propriété {0} doit être un format date valide..
        /// </summary>
        internal static string ErrFormatDatePattern {
            get {
                return ResourceManager.GetString("ErrFormatDatePattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La propriété {0} n&apos;est pas autorisée avec le type du paramètre..
        /// </summary>
        internal static string ErrFormatNotAllowed {
            get {
                return ResourceManager.GetString("ErrFormatNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Valeur numérique incorrecte : {0}.
        /// </summary>
        internal static string ErrFormatNum {
            get {
                return ResourceManager.GetString("ErrFormatNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chaîne de format de date incorrecte : {0}.
        /// </summary>
        internal static string ErrFormatStringDate {
            get {
                return ResourceManager.GetString("ErrFormatStringDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chaîne de format numérique incorrecte : {0}.
        /// </summary>
        internal static string ErrFormatStringNum {
            get {
                return ResourceManager.GetString("ErrFormatStringNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de lecture de l&apos;élément {0}..
        /// </summary>
        internal static string ErrOpenEntity {
            get {
                return ResourceManager.GetString("ErrOpenEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de lecture du fichier {0}..
        /// </summary>
        internal static string ErrOpenFile {
            get {
                return ResourceManager.GetString("ErrOpenFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à La propriété Options n&apos;est pas autorisée lorsque la propriété Type vaut {0}..
        /// </summary>
        internal static string ErrOptionsNotAllowed {
            get {
                return ResourceManager.GetString("ErrOptionsNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La valeur de la propriété {0} est vide alors que la propriété Options n&apos;est pas vide..
        /// </summary>
        internal static string ErrOptionsValueOverflow {
            get {
                return ResourceManager.GetString("ErrOptionsValueOverflow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur dans la propriété {0} du paramètre. {1}.
        /// </summary>
        internal static string ErrParamFormatValue {
            get {
                return ResourceManager.GetString("ErrParamFormatValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur dans la propriété InitialValue du paramètre : {0}.
        /// </summary>
        internal static string ErrParamInitialValue {
            get {
                return ResourceManager.GetString("ErrParamInitialValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur de valeur requise pour {0} : {1}.
        /// </summary>
        internal static string ErrRequiredPropertyValue {
            get {
                return ResourceManager.GetString("ErrRequiredPropertyValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur XML, la balise {0} n&apos;existe pas..
        /// </summary>
        internal static string ErrXmlMissingTag {
            get {
                return ResourceManager.GetString("ErrXmlMissingTag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de paramètre incorrect «{0}», les valeurs possibles sont : {1}.
        /// </summary>
        internal static string InvaidParamType {
            get {
                return ResourceManager.GetString("InvaidParamType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de liste d&apos;états à afficher..
        /// </summary>
        internal static string NothingDoDisplay {
            get {
                return ResourceManager.GetString("NothingDoDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à paramètres société.
        /// </summary>
        internal static string ParamSoc {
            get {
                return ResourceManager.GetString("ParamSoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le type du paramètre n&apos;a pas de propriété nommée {0}..
        /// </summary>
        internal static string PropertyNotExistsInType {
            get {
                return ResourceManager.GetString("PropertyNotExistsInType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à état.
        /// </summary>
        internal static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à la liste des états.
        /// </summary>
        internal static string ReportList {
            get {
                return ResourceManager.GetString("ReportList", resourceCulture);
            }
        }
    }
}
