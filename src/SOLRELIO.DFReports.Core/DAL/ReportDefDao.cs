/*
 * Reads report definitions from XML files whose root element is ReportDef. GetList scans a folder
 * and reads the header of each file (Name and Title). GetReportDef loads one file fully: it turns
 * each child of Parameters into a typed parameter through GetOptions and CreateParam, and takes
 * the SQL text from SqlCommand. Both paths share OpenXmlRootNode and CreateReportInfo, so each
 * checks the same required tags, and no state is kept between calls.
 */
using System.Xml;
using SOLRELIO.DFReports.Core.Properties;

namespace SOLRELIO.DFReports.Core.DAL
{
    public class ReportDefDao
    {
        public static IEnumerable<ReportInfo> GetList(string dfReportPath)
        {
            var ret = new List<ReportInfo>();

            // A missing folder yields an empty list rather than an error.
            if (!Directory.Exists(dfReportPath)) return ret;

            // Only .xml files directly in the folder are read, not those in subfolders.
            string[] files = Directory.GetFiles(dfReportPath, "*.xml");
            foreach (string file in files)
            {
                try
                {
                    XmlNode xmlNode = OpenXmlRootNode(file);
                    ReportInfo reportInfo = CreateReportInfo(file, xmlNode);
                    ret.Add(reportInfo);
                }
                catch (Exception ex)
                {
                    // A file that fails to load or lacks a required tag still appears, as an entry
                    // built from its base name and the exception, so one bad file does not hide
                    // the others.
                    ret.Add(new ReportInfo(Path.GetFileNameWithoutExtension(file), ex));
                }
            }

            // The sort is deferred until the result is enumerated.
            return ret.OrderBy(m => m.Title);
        }

        public static ReportDef GetReportDef(string file)
        {
            try
            {
                XmlNode xmlRoot = OpenXmlRootNode(file);
                // Parameters is required, although it may have no children.
                XmlNode xmlParams = xmlRoot.SelectSingleNode("Parameters") ?? throw new NullReferenceException(nameof(xmlParams));
                var parameters = new List<IReportParam>();

                int parameterIndex = 0;
                // Each child element is one parameter, named by its element name, and comments and
                // text nodes are skipped. Indices run 0, 1, 2 in document order.
                foreach (XmlElement xmlParam in xmlParams.ChildNodes.OfType<XmlElement>())
                {
                    string name = xmlParam.Name;
                    // Missing attributes become empty strings, so CreateParam sees an empty Format
                    // rather than null.
                    string label = xmlParam.Attributes["Label"]?.Value ?? string.Empty;
                    string typeName = xmlParam.Attributes["Type"]?.Value ?? string.Empty;
                    string format = xmlParam.Attributes["Format"]?.Value ?? string.Empty;
                    string initialValue = xmlParam.Attributes["InitialValue"]?.Value ?? string.Empty;
                    string description = xmlParam.Attributes["Description"]?.Value ?? string.Empty;
                    IList<ReportParamOptionsItem>? options = GetOptions(xmlParam.SelectSingleNode("Options"), initialValue);

                    IReportParam param = CreateParam(parameterIndex++, typeName, name, label, initialValue, format, description, options);
                    parameters.Add(param);
                }

                // Name and Title are read after the parameters, so a parameter error is reported
                // before a missing header tag.
                ReportInfo reportInfo = CreateReportInfo(file, xmlRoot);
                return new ReportDef
                {
                    Id = reportInfo.Id,
                    Name = reportInfo.Name,
                    Title = reportInfo.Title,
                    Parameters = [.. parameters],
                    SqlCommand = SelectSingleNodeInnerText(xmlRoot, "SqlCommand", true) ?? string.Empty
                };
            }
            catch (Exception ex)
            {
                // Any failure, whether XML syntax, a missing tag or an invalid parameter type, is
                // wrapped with the file path, and the cause stays as the inner exception.
                throw new ApplicationException(String.Format(Resources.ErrOpenFile, file), ex);
            }
        }

        private static IList<ReportParamOptionsItem>? GetOptions(XmlNode? xmlOptions, string initialValue)
        {
            // Null means there is no Options element. An empty Options element gives an empty
            // list, which ThrowIfOptions still counts as present.
            if (xmlOptions == null) return null;
            var ret = new List<ReportParamOptionsItem>();
            foreach (XmlElement xmlOption in xmlOptions.ChildNodes.OfType<XmlElement>())
            {
                string? label = xmlOption.Attributes["Label"]?.Value;
                string? value = xmlOption.Attributes["Value"]?.Value;

                // An item is marked selected when its Value equals InitialValue exactly, and
                // several items with that value are all marked. A missing Value never matches,
                // since initialValue is never null.
                ret.Add(new ReportParamOptionsItem(label!, value!, value == initialValue));
            }
            return ret;
        }

        private static ReportInfo CreateReportInfo(string file, XmlNode xmlRoot)
        {
            string name = SelectSingleNodeInnerText(xmlRoot, "Name", true) ?? string.Empty;
            string title = SelectSingleNodeInnerText(xmlRoot, "Title", true) ?? string.Empty;
            return new ReportInfo(file, name, title);
        }

        private static XmlNode OpenXmlRootNode(string file)
        {
            var xmldoc = new XmlDocument();
            xmldoc.Load(file);
            // Only a root element named ReportDef is accepted, so a file with a differently named
            // root throws the missing-tag error.
            return xmldoc.SelectSingleNode("ReportDef") ?? throw new ApplicationException(String.Format(Resources.ErrXmlMissingTag, "ReportDef"));
        }

        private static string? SelectSingleNodeInnerText(XmlNode parentNode, string xpath, bool required)
        {
            if (xpath == null) throw new ArgumentNullException(nameof(xpath));
            string? ret = parentNode.SelectSingleNode(xpath)?.InnerText;
            // When required, an absent element and an empty one are both rejected, e.g. <Title/>
            // throws the missing-tag error.
            if (required && string.IsNullOrEmpty(ret)) throw new ApplicationException(String.Format(Resources.ErrXmlMissingTag, xpath));
            return ret;
        }

        private static IReportParam CreateParam(
            int index, 
            string typeName, 
            string name, 
            string label, 
            string initialValue, 
            string format, 
            string description,
            IList<ReportParamOptionsItem>? options )
        {
            string type = typeName ?? string.Empty;
            // The type is matched case-insensitively. For example, Type="Integer" lowers to
            // integer and gives a ReportParamInt. long, int and integer share that class, and
            // double, single, number and float share ReportParamNumber. An empty or missing Type
            // falls to default and throws.
            switch (type.ToLower())
            {
                case "string":
                    // Text, boolean and options parameters refuse a Format. Every type except
                    // options refuses an Options list.
                    ThrowIfFormat(format, typeName!);
                    ThrowIfOptions(options!, typeName!);
                    return new ReportParamString(index, name, label, initialValue, description);
                case "datetime":
                    ThrowIfOptions(options!, typeName!);
                    return new ReportParamDate(index, name, label, format, initialValue, description);
                case "long":
                case "int":
                case "integer":
                    ThrowIfOptions(options!, typeName!);
                    return new ReportParamInt(index, name, label, format, initialValue, description);
                case "double":
                case "single":
                case "number":
                case "float":
                    ThrowIfOptions(options!, typeName!);
                    return new ReportParamNumber(index, name, label, format, initialValue, description);
                case "bool":
                case "boolean":
                    ThrowIfFormat(format, typeName!);
                    ThrowIfOptions(options!, typeName!);
                    return new ReportParamBoolean(index, name, label, initialValue, description);
                case "options":
                    ThrowIfFormat(format, typeName!);
                    return new ReportParamOptions(index, name, label, initialValue, description, options!);
                default:
                    throw new ArgumentException(String.Format(Resources.InvaidParamType, typeName, "string, datetime, number, bool, options"));
            }
        }

        private static void ThrowIfFormat(string format, string typeName)
        {
            // Only a non-empty format counts, so an empty Format attribute is allowed.
            if(!string.IsNullOrEmpty(format)) throw new ApplicationException(String.Format(Resources.ErrFormatNotAllowed, typeName));
        }

        private static void ThrowIfOptions(object options, string typeName)
        {
            // Any list triggers the error, even an empty one.
            if (options != null) throw new ApplicationException(String.Format(Resources.ErrOptionsNotAllowed, typeName));
        }

    }

}
