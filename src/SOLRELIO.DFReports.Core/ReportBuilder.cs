/*
 * Writes a report to an Excel file by running one SQL command. First it writes a title line and
 * one line per parameter, then it substitutes the parameters into the SQL and reads every result
 * set. For each result set, it writes a header row before the first data row and again after each
 * subtotal row, then writes the rows as typed cells. The two fields hold layout state across all
 * result sets: where the subtotal flag column is, and how many sheet columns exist.
 */
using System.Data;
using System.Data.SqlClient;
using SOLRELIO.DFReports.Core.Properties;
using SOLRELIO.DFReports.Core.Reports;

namespace SOLRELIO.DFReports.Core;

/// <summary>
/// Creates Excel File
/// </summary>
public class ReportBuilder
{
	/// <summary>
	/// Position of the "IsSubTot" column in the current header, or -1 if there is none;
	/// CreateColumns resets it each time a header is written.
	/// </summary>
	private int _isSubTotColIndex;
	/// <summary>
	/// Widest header written so far. Columns are added only beyond it, so a 3-column set followed
	/// by a 5-column set adds just 2 more.
	/// </summary>
	private int _columnCount;

	/// <summary>
	/// Soc param value
	/// </summary>
	public ParamSoc? ParamSoc { get; set; }

	/// <summary>
	/// Report Param's
	/// </summary>
	public IEnumerable<IReportParam>? Parameters { get; set; }

	/// <summary>
	/// Report Title
	/// </summary>

	public string Title { get; set; } = string.Empty;

	/// <summary>
	/// Report Main SQL Command
	/// </summary>

	public string SqlCommand { get; set; } = string.Empty;


	/// <summary>
	/// Build
	/// </summary>
	public ReportBuilder()
	{
		Parameters = [];
	}

	/// <summary>
	/// Executes SQL command and saves output in excel file
	/// </summary>
	/// <param name="connectionString"></param>
	/// <param name="fileName"></param>
	public void Execute(string connectionString, string fileName)
	{
		using var writer = new XlsWriter(fileName);

		using var connection = new SqlConnection(connectionString);

		var noData = true;

		// ParamSoc and Parameters must be set before this call.
		writer.WriteText(ParamSoc!.FullName + "   -   " + Title, XlsStyles.GroupTitleText);
		writer.NewLine();
		writer.NewLine();

		foreach (var param in Parameters!)
		{
			writer.WriteText(param.ToNameValueString(), XlsStyles.Normal);
			writer.NewLine();
		}

		connection.Open();

		using var command = connection.CreateCommand();
		// 900 seconds, which is 15 minutes.
		command.CommandTimeout = 900;

		var sqlCommand = SqlCommand;
		foreach (var param in Parameters!)
		{
			// Every parameter is bound; a non-text value is also inlined into the SQL as its
			// invariant-culture string.
			command.Parameters.AddWithValue(param.Name, param.Value);
			// A text value goes in as its parameter, never into the SQL: '{Name}' and {Name} both become @Name.
			sqlCommand = param is ReportParamString
				? sqlCommand.Replace($"'{{{param.Name}}}'", "@" + param.Name).Replace($"{{{param.Name}}}", "@" + param.Name)
				: sqlCommand.Replace($"{{{param.Name}}}", param.ToStringInvariant());
		}

		command.CommandText = sqlCommand;

		using var reader = command.ExecuteReader();
		var resultNo = 0;
		while (true)
		{
			resultNo++;
			var needHeader = true;
			while (reader.Read())
			{
				if (needHeader)
				{
					writer.NewLine();
					CreateColumns(reader, writer);
					needHeader = false;
					noData = false;
				}

				// The flag column must hold a non-null boolean, because the value is cast
				// directly.
				var isSubTot = _isSubTotColIndex >= 0 && (Boolean)reader[_isSubTotColIndex];
				WriteRow(reader, writer, isSubTot);

				if (isSubTot)
				{
					// The row after a subtotal starts a new group, so the header is written again.
					needHeader = true;
				}
			}

			writer.NewLine();

			// Each further result set gets its own header. A set with no rows adds only a blank
			// line.
			if (!reader.NextResult())
				break;
		}


		// True only when no result set returned any row.
		if (noData) //No data found
		{
			writer.AddColumn(10.71);
			writer.WriteText(Resources.NothingDoDisplay, XlsStyles.Normal);
		}

		writer.Save();
	}

	private void CreateColumns(IDataReader reader, XlsWriter writer)
	{
		_isSubTotColIndex = -1;
		var colNo = 0;
		for (var i = 0; i < reader.FieldCount; i++)
		{
			if (reader.GetName(i) == "IsSubTot")
			{
				_isSubTotColIndex = i;
				continue;
			}

			colNo++;
			if (colNo > _columnCount)
			{
				writer.AddColumn(10.71);
				_columnCount = colNo;
			}
			writer.WriteText(reader.GetName(i), XlsStyles.HeaderText);
		}
	}

	private void WriteRow(IDataReader reader, XlsWriter writer, Boolean isSubTot)
	{
		writer.NewLine();
		for (var colNo = 0; colNo < reader.FieldCount; colNo++)
		{
			if (colNo == _isSubTotColIndex)
				continue;

			// The cell kind comes from the column's declared type, so a DBNull value becomes a
			// null text or date.
			var typeCode = Type.GetTypeCode(reader.GetFieldType(colNo));

			var value = reader[colNo];

			switch (typeCode)
			{
				case TypeCode.Char:
				case TypeCode.String:
					writer.WriteText(value as String, isSubTot ? XlsStyles.FooterText : XlsStyles.Normal);
					break;
				case TypeCode.DateTime:
					writer.WriteDate(value as DateTime?, isSubTot ? XlsStyles.FooterDate : XlsStyles.NormalDate);
					break;
				case TypeCode.Boolean:
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
					// Booleans are written as numbers.
					writer.WriteNumber(value, isSubTot ? XlsStyles.FooterInt : XlsStyles.NormalInt);
					break;
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					writer.WriteNumber(value, isSubTot ? XlsStyles.FooterNumber : XlsStyles.NormalNumber);
					break;
				case TypeCode.Object:
					if (value is Byte[] img)
					{
						writer.WriteImage(img);
					}
					else
					{
						// Objects that are not byte arrays become empty text cells.
						writer.WriteText(null, isSubTot ? XlsStyles.FooterText : XlsStyles.Normal);
					}
					break;
				// Other type codes write no cell.
				default:
					break;
			}
		}

		if (isSubTot)
		{
			writer.NewLine();
		}
	}
}
