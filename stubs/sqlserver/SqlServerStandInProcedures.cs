// Stand-in for SQL Server: the `dbo.` stored procedures and SQL functions of the SQLite stand-in, and
// the schema script. They are SQLite SQL files embedded in the library from src/Schema/
// (<EmbeddedResource Include="Schema/*.sql" />), found by the end of their resource name:
//   Schema.sql      tables and views, run on a new database by SqlServerStandIn.CreateDatabase.
//   dbo.<Name>.sql  a procedure when its first line is
//                     -- PARAMETERS: @first, @second, @result OUTPUT
//                   a function when its first line is
//                     -- FUNCTION: @first, @second
//                   The first line lists the parameters in declared order (OUTPUT or OUT marks an output
//                   parameter); the rest of the file is the body, SQLite SQL that uses those names.
// Procedures. A command whose text is a procedure call, as SQL Server takes it,
//     dbo.GenerateDocumentSerial @companyId, @documentType, ...         (SqlQuery, ExecuteStoreQuery)
//     EXECUTE dbo.GenerateDocumentSerial4 @a, ..., @nextRunningNumber OUT   (ExecuteSqlCommand)
// runs the procedure's body instead. The caller's arguments go to the declared parameters by position:
// each declared name in the body is replaced by the caller's argument (a parameter such as @companyId,
// or a literal); declared parameters without an argument are NULL. Only the body's last statement may
// return rows (a SELECT, or INSERT/UPDATE ... RETURNING): its rows are what SqlQuery and
// ExecuteStoreQuery read, and its first row sets the OUTPUT parameters, each from the column named as
// the parameter without '@' (SELECT 7 AS nextRunningNumber), else from the first column, when the call
// runs through ExecuteNonQuery (ExecuteSqlCommand). A body that is itself a procedure call
// (EXECUTE dbo.Other @first, ...) runs that procedure's body with those arguments.
// Functions. In any other command, `dbo.<Name>(arguments)` of a function file becomes its body in
// parentheses with the declared names replaced by the arguments: a scalar function's body is one
// SELECT of one value, a table-valued function's body a SELECT of its rows. Every other `dbo.` / `[dbo].`
// prefix is dropped, since SQLite knows no schemas.
namespace Dallanix.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    internal static class SqlServerStandInProcedures
    {
        private class Routine
        {
            public bool IsFunction;
            public List<string> Parameters = new List<string>();
            public List<bool> Output = new List<bool>();
            public string Body;
        }

        /// <summary>
        /// A procedure call ready to run: its SQLite SQL, and how its OUTPUT parameters are set.
        /// </summary>
        public class Call
        {
            public string Sql;
            // Declared name (without '@') and the caller's parameter that receives it.
            public List<KeyValuePair<string, DbParameter>> Outputs = new List<KeyValuePair<string, DbParameter>>();

            public bool HasOutput { get { return Outputs.Count > 0; } }

            public void SetOutput(DbDataReader reader)
            {
                if (!reader.Read())
                {
                    return;
                }
                foreach (var output in Outputs)
                {
                    // The column named as the parameter, else the first one.
                    int column = Enumerable.Range(0, reader.FieldCount).FirstOrDefault(i => string.Equals(reader.GetName(i), output.Key, StringComparison.OrdinalIgnoreCase));
                    output.Value.Value = reader.GetValue(column);
                }
            }
        }

        private static readonly Lazy<Dictionary<string, Routine>> routines = new Lazy<Dictionary<string, Routine>>(LoadRoutines);

        private static readonly Regex CallPattern = new Regex(@"^\s*(?:EXEC(?:UTE)?\s+)?(?:\[dbo\]|dbo)\.\[?(\w+)\]?(?:\s+(.*?))?[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex FunctionPattern = new Regex(@"(?:\[dbo\]|""dbo""|\bdbo)\.(?:\[(\w+)\]|""(\w+)""|(\w+))\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex DboPrefix = new Regex(@"(?:\[dbo\]|""dbo""|\bdbo)\.", RegexOptions.IgnoreCase);
        private static readonly Regex ParameterName = new Regex(@"@\w+");
        private static readonly Regex Comment = new Regex(@"--[^\n]*");
        private static readonly Regex OutputSuffix = new Regex(@"\s+OUT(?:PUT)?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// The text of the embedded Schema.sql.
        /// </summary>
        public static string Schema()
        {
            var assembly = typeof(SqlServerStandInProcedures).Assembly;
            var name = assembly.GetManifestResourceNames().First(n => Regex.IsMatch(n, @"(?:^|[./\\])Schema\.sql$", RegexOptions.IgnoreCase));
            return ReadResource(name);
        }

        /// <summary>
        /// When the text calls a dbo procedure, returns the call with the procedure's SQLite SQL;
        /// otherwise null.
        /// </summary>
        public static Call ParseCall(string text, DbParameterCollection parameters)
        {
            var match = CallPattern.Match(text ?? "");
            if (!match.Success)
            {
                return null;
            }
            var name = match.Groups[1].Value;
            Routine routine;
            if (!routines.Value.TryGetValue(name, out routine) || routine.IsFunction)
            {
                throw new InvalidOperationException("Could not find stored procedure 'dbo." + name + "'.");
            }
            var arguments = SplitArguments(match.Groups[2].Value);
            var call = new Call();
            for (int i = 0; i < arguments.Count; i++)
            {
                var output = OutputSuffix.Match(arguments[i]);
                if (output.Success)
                {
                    arguments[i] = arguments[i].Substring(0, output.Index);
                }
                if (output.Success && i < routine.Parameters.Count && routine.Output[i] && parameters.Contains(arguments[i]))
                {
                    call.Outputs.Add(new KeyValuePair<string, DbParameter>(routine.Parameters[i].TrimStart('@'), parameters[arguments[i]]));
                }
            }
            call.Sql = Substitute(routine, arguments);
            // A body that calls another procedure runs that procedure's body.
            var nested = ParseCall(Comment.Replace(call.Sql, ""), parameters);
            if (nested != null)
            {
                call.Sql = nested.Sql;
            }
            return call;
        }

        /// <summary>
        /// Replaces calls of dbo functions by their bodies and drops the other dbo prefixes.
        /// </summary>
        public static string Rewrite(string text)
        {
            if (text == null || text.IndexOf("dbo", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return text;
            }
            int start = 0;
            Match match;
            while ((match = FunctionPattern.Match(text, start)).Success)
            {
                var name = match.Groups[1].Value + match.Groups[2].Value + match.Groups[3].Value;
                Routine routine;
                if (!routines.Value.TryGetValue(name, out routine) || !routine.IsFunction)
                {
                    start = match.Index + match.Length;
                    continue;
                }
                int open = match.Index + match.Length - 1;
                int close = ClosingParenthesis(text, open);
                var body = Substitute(routine, SplitArguments(text.Substring(open + 1, close - open - 1)));
                text = text.Substring(0, match.Index) + "(" + body + "\n)" + text.Substring(close + 1);
                start = match.Index;
            }
            return DboPrefix.Replace(text, "");
        }

        /// <summary>
        /// The routine's body with each declared parameter replaced by its argument, or NULL.
        /// </summary>
        private static string Substitute(Routine routine, List<string> arguments)
        {
            return ParameterName.Replace(routine.Body, m =>
            {
                int i = routine.Parameters.FindIndex(p => string.Equals(p, m.Value, StringComparison.OrdinalIgnoreCase));
                if (i < 0)
                {
                    return m.Value;
                }
                return i < arguments.Count ? "(" + arguments[i] + ")" : "NULL";
            });
        }

        /// <summary>
        /// Splits an argument list at its top-level commas (outside quotes and parentheses).
        /// </summary>
        private static List<string> SplitArguments(string text)
        {
            var arguments = new List<string>();
            if (string.IsNullOrWhiteSpace(text))
            {
                return arguments;
            }
            var current = new StringBuilder();
            int depth = 0;
            char quote = '\0';
            foreach (var c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote) { quote = '\0'; }
                }
                else if (c == '\'' || c == '"') { quote = c; }
                else if (c == '(') { depth++; }
                else if (c == ')') { depth--; }
                else if (c == ',' && depth == 0)
                {
                    arguments.Add(current.ToString().Trim());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            arguments.Add(current.ToString().Trim());
            return arguments;
        }

        private static int ClosingParenthesis(string text, int open)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = open; i < text.Length; i++)
            {
                var c = text[i];
                if (quote != '\0')
                {
                    if (c == quote) { quote = '\0'; }
                }
                else if (c == '\'' || c == '"') { quote = c; }
                else if (c == '(') { depth++; }
                else if (c == ')' && --depth == 0) { return i; }
            }
            throw new InvalidOperationException("Unbalanced parentheses in: " + text);
        }

        private static Dictionary<string, Routine> LoadRoutines()
        {
            var result = new Dictionary<string, Routine>(StringComparer.OrdinalIgnoreCase);
            var assembly = typeof(SqlServerStandInProcedures).Assembly;
            foreach (var resource in assembly.GetManifestResourceNames())
            {
                var file = Regex.Match(resource, @"(?:^|[./\\])dbo\.(\w+)\.sql$", RegexOptions.IgnoreCase);
                if (!file.Success)
                {
                    continue;
                }
                var text = ReadResource(resource);
                int endOfLine = text.IndexOf('\n');
                var firstLine = endOfLine < 0 ? text : text.Substring(0, endOfLine);
                var header = Regex.Match(firstLine, @"^\s*--\s*(PARAMETERS|FUNCTION)\s*:(.*)$", RegexOptions.IgnoreCase);
                if (!header.Success)
                {
                    throw new InvalidOperationException(resource + ": the first line must be '-- PARAMETERS: ...' or '-- FUNCTION: ...'.");
                }
                var routine = new Routine
                {
                    IsFunction = header.Groups[1].Value.Equals("FUNCTION", StringComparison.OrdinalIgnoreCase),
                    Body = endOfLine < 0 ? "" : text.Substring(endOfLine + 1)
                };
                if (routine.IsFunction)
                {
                    // A function's body is used inside parentheses.
                    routine.Body = routine.Body.Trim().TrimEnd(';');
                }
                foreach (var declaration in header.Groups[2].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var words = declaration.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    routine.Parameters.Add(words[0]);
                    routine.Output.Add(words.Skip(1).Any(w => w.Equals("OUT", StringComparison.OrdinalIgnoreCase) || w.Equals("OUTPUT", StringComparison.OrdinalIgnoreCase)));
                }
                result[file.Groups[1].Value] = routine;
            }
            return result;
        }

        private static string ReadResource(string name)
        {
            using (var stream = typeof(SqlServerStandInProcedures).Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
