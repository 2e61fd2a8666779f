// Stand-in for SQL Server (see Program.cs): runs a T-SQL batch on SQLite, statement by statement.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer;

sealed class SqlRunner(SqliteConnection db)
{
    static readonly Regex ParameterName = new(@"(?<![@\w])@\w+");
    static readonly string[] StatementStarts = ["SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "WITH"];
    static readonly string[] Joiners = ["UNION", "ALL", "EXCEPT", "INTERSECT", "AS"];

    /// <summary>
    /// SQLite's message when the batch stopped on an error.
    /// </summary>
    public string? Failure { get; private set; }

    /// <summary>
    /// Runs each statement, binding the parameters it names (without regard to case), and answers
    /// with a result set or a row count for each, or with the error that stopped the batch.
    /// </summary>
    public Tokens Run(string sql, IReadOnlyList<(string Name, object? Value)> parameters)
    {
        var tokens = new Tokens();
        try
        {
            foreach (string statement in Split(sql))
            {
                using SqliteCommand command = db.CreateCommand();
                command.CommandText = statement;
                foreach (Match match in ParameterName.Matches(statement))
                {
                    var parameter = parameters.FirstOrDefault(p => string.Equals(p.Name, match.Value, StringComparison.OrdinalIgnoreCase));
                    if (parameter.Name != null && !command.Parameters.Contains(match.Value))
                        command.Parameters.AddWithValue(match.Value, parameter.Value ?? DBNull.Value);
                }
                using SqliteDataReader reader = command.ExecuteReader();
                if (reader.FieldCount == 0) tokens.Done(Tokens.DoneMore | Tokens.DoneCount, Math.Max(reader.RecordsAffected, 0));
                else tokens.ResultSet(reader);
            }
            tokens.EndBatch();
        }
        catch (Exception ex)
        {
            Failure = ex.Message;
            tokens.Error(ex.Message).Done(Tokens.DoneError, 0);
        }
        return tokens;
    }

    /// <summary>
    /// Splits a batch at each ';' and, as SQL Server reads T-SQL, where a line starts a new
    /// statement outside brackets and strings, unless the text before it leads into that line.
    /// </summary>
    static IEnumerable<string> Split(string sql)
    {
        var current = new StringBuilder();
        int depth = 0;
        bool inString = false;
        foreach (string line in sql.Replace("\r", "").Split('\n'))
        {
            if (depth == 0 && !inString && StartsStatement(line) && !LeadsOn(current.ToString(), line))
            {
                if (current.ToString().Trim().Length > 0) yield return current.ToString();
                current.Clear();
            }
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (!inString && c == '-' && i + 1 < line.Length && line[i + 1] == '-') break;
                if (c == '\'') inString = !inString;
                else if (!inString && c == '(') depth++;
                else if (!inString && c == ')') depth--;
                else if (!inString && c == ';' && depth == 0)
                {
                    if (current.ToString().Trim().Length > 0) yield return current.ToString();
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            current.Append('\n');
        }
        if (current.ToString().Trim().Length > 0) yield return current.ToString();
    }

    static string FirstWord(string text) => Regex.Match(text, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();

    static bool StartsStatement(string line) => StatementStarts.Contains(FirstWord(line));

    static bool LeadsOn(string before, string line)
    {
        string text = before.TrimEnd();
        if (text.Length == 0) return false;
        if (text.EndsWith(",") || text.EndsWith("(")) return true;
        if (Joiners.Contains(Regex.Match(text, @"(\w+)$").Groups[1].Value.ToUpperInvariant())) return true;
        string first = FirstWord(text), next = FirstWord(line);
        return (first == "INSERT" && next == "SELECT" && !text.Contains("VALUES", StringComparison.OrdinalIgnoreCase))
            || (first == "WITH" && text.EndsWith(")"));
    }
}
