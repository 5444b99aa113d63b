// Stand-in for SQL Server, which the page's SQL is written for and which can't be had here.
// Web.config names this factory as the connection's provider: it hands every command to
// PostgreSQL through Npgsql, after bridging the T-SQL forms that the page's SQL uses
// (select [distinct] top N, datediff(day, a, b), a second select in one command with no ';',
// CHARINDEX and LEN, which CreateFunctions below makes in the database).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServer
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        public override DbConnection CreateConnection() { return new NpgsqlConnection(); }
        /// <summary>
        /// Every Text command is rewritten into PostgreSQL's forms, and charindex and len are
        /// created, just before each execution. SQL Server would run the text as written.
        /// </summary>
        public override DbCommand CreateCommand() { return new TSqlCommand(); }
        public override DbDataAdapter CreateDataAdapter() { return new TSqlDataAdapter(); }
        public override DbParameter CreateParameter() { return new NpgsqlParameter(); }
    }

    public sealed class TSqlDataAdapter : DbDataAdapter { }

    public sealed class TSqlCommand : DbCommand
    {
        readonly NpgsqlCommand inner = new NpgsqlCommand();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return inner.Connection; } set { inner.Connection = (NpgsqlConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (NpgsqlTransaction)value; } }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Prepare does nothing here, whereas SqlCommand.Prepare creates a prepared version of the
        /// command on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { Bridge(); return inner.ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { Bridge(); return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { Bridge(); return inner.ExecuteScalar(); }

        void Bridge()
        {
            TSql.CreateFunctions(inner.Connection);
            inner.CommandText = CommandType == CommandType.Text ? TSql.Translate(CommandText) : CommandText;
        }
    }

    public static class TSql
    {
        static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|\w+|[()]|[^'\w()]+|'");
        static readonly Regex Top = new Regex(@"\G(\s+distinct)?\s+top\s+(\d+)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Only day differences whose two arguments contain no comma or parenthesis are rewritten.
        /// A datediff over a function call, or over a unit other than day, is left as written,
        /// whereas SQL Server accepts any expression and unit there.
        /// </summary>
        static readonly Regex DateDiff = new Regex(@"datediff\s*\(\s*day\s*,\s*([^,()]+?)\s*,\s*([^,()]+?)\s*\)", RegexOptions.IgnoreCase);
        static readonly string[] Continuations = { "union", "all", "except", "intersect" };
        static readonly object functionsLock = new object();
        static readonly HashSet<string> databasesWithFunctions = new HashSet<string>();

        /// <summary>Rewrites the T-SQL forms of the page's SQL into PostgreSQL's.</summary>
        public static string Translate(string sql)
        {
            sql = DateDiff.Replace(sql, "((($2)::date - ($1)::date))");
            var output = new StringBuilder();
            var limits = new Stack<string>();
            limits.Push(null);
            string previous = null, first = null;
            for (int at = 0; at < sql.Length; )
            {
                Match token = Token.Match(sql, at);
                string text = token.Value;
                at = token.Index + token.Length;
                if (text == "(")
                    limits.Push(null);
                else if (text == ")" && limits.Count > 1)
                    AppendLimit(output, limits.Pop());
                else if (text.Equals("select", StringComparison.OrdinalIgnoreCase))
                {
                    if (limits.Count == 1 && first == "select" && Array.IndexOf(Continuations, previous.ToLowerInvariant()) < 0)
                    {
                        AppendLimit(output, limits.Pop());
                        limits.Push(null);
                        output.Append(';');
                    }
                    Match top = Top.Match(sql, at);
                    if (top.Success)
                    {
                        limits.Pop();
                        limits.Push(top.Groups[2].Value);
                        text += top.Groups[1].Value;
                        at += top.Length;
                    }
                }
                output.Append(text);
                if (text.Trim().Length > 0) previous = text.Trim();
                if (limits.Count == 1 && first == null && char.IsLetter(text[0])) first = token.Value.ToLowerInvariant();
                if (limits.Count == 1 && text.Contains(";")) first = null;
            }
            AppendLimit(output, limits.Pop());
            return output.ToString();
        }

        static void AppendLimit(StringBuilder output, string limit)
        {
            if (limit != null) output.Append(" limit ").Append(limit);
        }

        /// <summary>Makes T-SQL's CHARINDEX and LEN in the database the connection opens, once.</summary>
        public static void CreateFunctions(NpgsqlConnection connection)
        {
            lock (functionsLock)
            {
                string database = connection.Host + ":" + connection.Port + "/" + connection.Database;
                if (databasesWithFunctions.Contains(database)) return;
                bool opened = connection.State != ConnectionState.Open;
                if (opened) connection.Open();
                using (var command = new NpgsqlCommand(
                    "create or replace function charindex(text, text, integer default 1) returns integer language sql immutable as " +
                    "$$ select case when strpos(substr($2, greatest($3, 1)), $1) = 0 then 0 else strpos(substr($2, greatest($3, 1)), $1) + greatest($3, 1) - 1 end $$;" +
                    "create or replace function len(text) returns integer language sql immutable as $$ select length(rtrim($1)) $$;", connection))
                    command.ExecuteNonQuery();
                if (opened) connection.Close();
                databasesWithFunctions.Add(database);
            }
        }
    }
}
