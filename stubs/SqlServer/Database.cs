/*
 * Part of the SQL Server stand-in (stubs/SqlServer): the database behind it, a SQLite file. The
 * T-SQL the program sends is mapped to SQLite here: dbo. names, getdate(), isnull(),
 * convert(char(n),x,style), N'..' literals, and "exec proc args" calls of the procedures kept in
 * procedures.sql. A procedure there is a SQLite script that takes its arguments as @p1..@pn (and
 * by name, where the caller names them; one it leaves out is NULL); a result whose columns are
 * all named "@x" sets the output parameter @x instead of being sent.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStub;

public sealed class Database
{
    private readonly string _connectionString;
    public readonly Dictionary<string, string> Procedures = new(StringComparer.OrdinalIgnoreCase);

    public Database(string path, string scriptFolder)
    {
        _connectionString = "Data Source=" + path + ";Pooling=False";
        using (var db = Open()) db.Execute(File.ReadAllText(Path.Combine(scriptFolder, "schema.sql")));
        string? name = null;
        var body = new System.Text.StringBuilder();
        foreach (var line in File.ReadAllLines(Path.Combine(scriptFolder, "procedures.sql")).Append("-- procedure: "))
        {
            var m = Regex.Match(line, @"^--\s*procedure:\s*(\S*)");
            if (!m.Success) { body.AppendLine(line); continue; }
            if (name != null) Procedures[name] = body.ToString();
            name = m.Groups[1].Value;
            body.Clear();
        }
    }

    public Connection Open()
    {
        var connection = new SqliteConnection(_connectionString);
        connection.Open();
        connection.CreateFunction("getdate", () => TdsReader.Text(DateTime.Now));
        // SQL Server's ISNULL converts the second argument to the first argument's type; this
        // returns whichever value is not null, unchanged.
        connection.CreateFunction("isnull", (object? a, object? b) => a ?? b);
        var db = new Connection(connection, this);
        db.Execute("PRAGMA journal_mode=WAL; PRAGMA busy_timeout=15000;");
        return db;
    }
}

public sealed class Connection(SqliteConnection connection, Database database) : IDisposable
{
    public void Dispose() => connection.Dispose();

    public void Execute(string sql)
    {
        try
        {
            using var cmd = new SqliteCommand(sql, connection);
            cmd.ExecuteNonQuery();
        }
        catch (SqliteException) when (sql == "ROLLBACK")
        {
            // Nothing left to roll back: SQLite ended the transaction already.
        }
    }

    public static string Translate(string sql)
    {
        sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
        // The style argument is dropped: SQL Server formats the value by the style, while this
        // keeps the first n characters of the value as SQLite holds it.
        sql = Regex.Replace(sql, @"\bconvert\s*\(\s*n?(?:var)?char\s*\(\s*(\d+)\s*\)\s*,\s*((?:[^,()]|\([^()]*\))+?)\s*,\s*\d+\s*\)", "substr($2,1,$1)", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
        return sql;
    }

    /// <summary>Runs a batch (or the statement of sp_executesql); returns the rows changed, or -1 once reported.</summary>
    public long Batch(TokenWriter w, string sql, List<Parameter>? parameters = null, bool inProc = false)
    {
        parameters ??= [];
        var exec = Regex.Match(sql, @"^\s*exec(?:ute)?\s+([\[\]\w.]+)\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (exec.Success)
        {
            var args = new List<Parameter>();
            var outputs = new List<(Parameter Arg, Parameter Outer)>();
            foreach (var text in SplitArgs(exec.Groups[2].Value))
            {
                var m = Regex.Match(text, @"^(?:(@\w+)\s*=\s*)?(.*?)(\s+out(?:put)?)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                string value = m.Groups[2].Value;
                var outer = value.StartsWith('@') ? parameters.FirstOrDefault(p => p.Name.Equals(value, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException("Must declare the scalar variable \"" + value + "\".") : null;
                var arg = new Parameter(m.Groups[1].Value, outer != null ? outer.Value : Literal(value), m.Groups[3].Success);
                args.Add(arg);
                if (arg.Output && outer != null) outputs.Add((arg, outer));
            }
            long rows = Call(w, exec.Groups[1].Value, args, inProc);
            foreach (var (arg, outer) in outputs) outer.Value = arg.Value;
            return rows;
        }
        var named = parameters.Select(p => (p.Name, p.Value));
        return Run(w, Translate(sql), named, [], inProc);
    }

    /// <summary>Calls a procedure of procedures.sql with its arguments in order (and by name where named).</summary>
    public long Call(TokenWriter w, string name, List<Parameter> args, bool inProc)
    {
        name = Regex.Replace(name.Replace("[", "").Replace("]", ""), @"^(dbo\.)", "", RegexOptions.IgnoreCase);
        if (!database.Procedures.TryGetValue(name, out var body))
            throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
        var bound = args.Select((a, i) => ("@p" + (i + 1), a.Value)).ToList();
        bound.AddRange(args.Where(a => a.Name != "").Select(a => (a.Name, a.Value)));
        // Binds every remaining @name in the body to NULL, and the first binding added wins, so a
        // left-out argument reads as NULL. SQL Server raises an error for a missing parameter that
        // has no default.
        bound.AddRange(Regex.Matches(body, @"(?<![\w@])@\w+").Select(m => (m.Value, (object?)null)));
        return Run(w, body, bound, args, inProc);
    }

    private long Run(TokenWriter w, string sql, IEnumerable<(string Name, object? Value)> parameters, List<Parameter> outputs, bool inProc)
    {
        using var cmd = new SqliteCommand(sql, connection);
        foreach (var (name, value) in parameters)
            if (!cmd.Parameters.Contains(name)) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
        byte doneToken = inProc ? (byte)0xFF : (byte)0xFD;
        using var reader = cmd.ExecuteReader();
        do
        {
            if (reader.FieldCount == 0) continue;
            var rows = new List<object?[]>();
            while (reader.Read())
            {
                var row = new object?[reader.FieldCount];
                for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                rows.Add(row);
            }
            var names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
            if (names.All(n => n.StartsWith('@')))
            {
                for (int i = 0; i < names.Count && rows.Count > 0; i++)
                    foreach (var p in outputs.Where(p => p.Output && p.Name.Equals(names[i], StringComparison.OrdinalIgnoreCase)))
                        p.Value = rows[0][i];
                continue;
            }
            var columns = names.Select((n, i) => Describe(n, reader.GetDataTypeName(i), rows, i)).ToList();
            w.ColMetadata(columns);
            foreach (var row in rows) w.Row(columns, row);
            w.Done(doneToken, TokenWriter.DoneMore | TokenWriter.DoneCount, rows.Count, 0xC1);
        } while (reader.NextResult());
        if (inProc && reader.RecordsAffected >= 0)
        {
            w.Done(doneToken, TokenWriter.DoneMore | TokenWriter.DoneCount, reader.RecordsAffected);
            return -1;
        }
        return reader.RecordsAffected;
    }

    /// <summary>Chooses a column's type from its declared type and the values it holds, and shapes the values to it.</summary>
    private static Column Describe(string name, string declared, List<object?[]> rows, int i)
    {
        var column = new Column { Name = name };
        var values = rows.Select(r => r[i]).Where(v => v != null).ToList();
        // Column types come from the values returned rather than from a declared column type as in
        // SQL Server, and the decimal scale is capped at 8.
        if (Regex.IsMatch(declared, "DATE|TIME", RegexOptions.IgnoreCase) && values.Count > 0
            && values.All(v => v is string s && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out _)))
        {
            column.Kind = ColumnKind.DateTime;
            foreach (var r in rows) if (r[i] is string s) r[i] = DateTime.Parse(s, CultureInfo.InvariantCulture);
        }
        else if (values.Count > 0 && values.All(v => v is long))
        {
            column.Kind = ColumnKind.BigInt;
        }
        else if (values.Count > 0 && values.All(v => v is long or double))
        {
            column.Kind = ColumnKind.Decimal;
            column.Scale = (byte)Math.Min(8, values.Max(v => (decimal.GetBits(Convert.ToDecimal(v))[3] >> 16) & 0xFF));
        }
        else
        {
            foreach (var r in rows)
                if (r[i] != null) r[i] = r[i] is byte[] b ? Convert.ToBase64String(b) : Convert.ToString(r[i], CultureInfo.InvariantCulture);
            column.Kind = rows.Any(r => r[i] is string s && s.Length > 4000) ? ColumnKind.NVarCharMax : ColumnKind.NVarChar;
        }
        return column;
    }

    private static IEnumerable<string> SplitArgs(string text)
    {
        var current = new System.Text.StringBuilder();
        bool quoted = false;
        foreach (char c in text)
        {
            if (c == '\'') quoted = !quoted;
            if (c == ',' && !quoted) { yield return current.ToString().Trim(); current.Clear(); }
            else current.Append(c);
        }
        if (current.ToString().Trim() != "") yield return current.ToString().Trim();
    }

    private static object? Literal(string text)
    {
        if (text.Equals("null", StringComparison.OrdinalIgnoreCase)) return null;
        if (Regex.IsMatch(text, "^N?'.*'$", RegexOptions.Singleline)) return text.Substring(text.IndexOf('\'') + 1, text.Length - text.IndexOf('\'') - 2).Replace("''", "'");
        if (long.TryParse(text, out long l)) return l;
        return double.Parse(text, CultureInfo.InvariantCulture);
    }
}
