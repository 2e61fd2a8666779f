using System.Globalization;
using ClosedXML.Excel;

namespace SOLRELIO.DFReports.Core.Reports;

/// <summary>
/// Writes an Excel sheet cell by cell from a cursor that starts on the first cell. Each Write fills
/// the cell at the cursor and moves it one column right; a null or DBNull value leaves the cell empty.
/// </summary>
public class XlsWriter : IDisposable
{
    private readonly string _fileName;
    private readonly XLWorkbook _workbook = new();
    private readonly IXLWorksheet _sheet;
    private int _row = 1;
    private int _column = 1;
    private int _sizedColumns;

    public XlsWriter(string fileName)
    {
        _fileName = fileName;
        _sheet = _workbook.Worksheets.Add(StaticNames.AppName);
    }

    public void WriteText(string? text, XlsStyles style)
    {
        IXLCell cell = NextCell(style);
        if (text != null) cell.Value = text;
    }

    public void WriteNumber(object value, XlsStyles style)
    {
        IXLCell cell = NextCell(style);
        if (value != null && value != DBNull.Value) cell.Value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
    }

    public void WriteDate(DateTime? date, XlsStyles style)
    {
        IXLCell cell = NextCell(style);
        if (date.HasValue) cell.Value = date.Value;
    }

    /// <summary>
    /// Places the picture on the cell at the cursor.
    /// </summary>
    public void WriteImage(byte[] image)
    {
        IXLCell cell = NextCell(XlsStyles.Normal);
        _sheet.AddPicture(new MemoryStream(image)).MoveTo(cell);
    }

    /// <summary>
    /// Sets the width, in characters, of the next column not yet sized.
    /// </summary>
    public void AddColumn(double width)
    {
        _sheet.Column(++_sizedColumns).Width = width;
    }

    public void NewLine()
    {
        _row++;
        _column = 1;
    }

    public void Save()
    {
        _workbook.SaveAs(_fileName);
    }

    public void Dispose()
    {
        _workbook.Dispose();
    }

    private IXLCell NextCell(XlsStyles style)
    {
        IXLCell cell = _sheet.Cell(_row, _column++);
        ApplyStyle(cell.Style, style);
        return cell;
    }

    /// <summary>
    /// Each style name tells its look: Header, Footer and GroupTitle bold, Int, Number and Date
    /// formats, TableCell borders, Centered alignment, Red and Green font colours.
    /// </summary>
    private static void ApplyStyle(IXLStyle style, XlsStyles xlsStyle)
    {
        string name = xlsStyle.ToString();
        if (name.StartsWith("Header") || name.StartsWith("Footer") || xlsStyle == XlsStyles.GroupTitleText) style.Font.Bold = true;
        if (xlsStyle == XlsStyles.GroupTitleText) style.Font.FontSize = 14;
        if (name.EndsWith("Int")) style.NumberFormat.Format = "#,##0";
        else if (name.EndsWith("Number")) style.NumberFormat.Format = "#,##0.00";
        else if (name.EndsWith("Date")) style.DateFormat.Format = "dd/mm/yyyy";
        if (name.StartsWith("TableCell")) style.Border.OutsideBorder = XLBorderStyleValues.Thin;
        if (name.Contains("Centered")) style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
        if (name.Contains("Red")) style.Font.FontColor = XLColor.Red;
        if (name.Contains("Green")) style.Font.FontColor = XLColor.Green;
    }
}
