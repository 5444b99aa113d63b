using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;

/// <summary>
/// The page's data access: runs its SQL on the connection and provider that Web.config names ("ERP").
/// </summary>
public class DAccess2
{
    static readonly ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["ERP"];
    readonly DbProviderFactory factory = DbProviderFactories.GetFactory(settings.ProviderName);

    DbCommand command(DbConnection con, string sql, Hashtable hat, string type)
    {
        DbCommand cmd = factory.CreateCommand();
        cmd.Connection = con;
        cmd.CommandText = sql;
        cmd.CommandType = string.Equals(type, "text", StringComparison.OrdinalIgnoreCase) ? CommandType.Text : CommandType.StoredProcedure;
        if (hat != null)
        {
            foreach (DictionaryEntry entry in hat)
            {
                DbParameter par = factory.CreateParameter();
                par.ParameterName = Convert.ToString(entry.Key);
                par.Value = entry.Value ?? DBNull.Value;
                cmd.Parameters.Add(par);
            }
        }
        return cmd;
    }

    DbConnection connection()
    {
        DbConnection con = factory.CreateConnection();
        con.ConnectionString = settings.ConnectionString;
        return con;
    }

    /// <summary>The first value of the first row as a string; "" when there is no row.</summary>
    public string GetFunctionv(string sql)
    {
        using (DbConnection con = connection())
        {
            con.Open();
            return Convert.ToString(command(con, sql, null, "text").ExecuteScalar());
        }
    }

    /// <summary>Runs a statement and gives the number of rows it affected.</summary>
    public int insertUpdateCommand(string sql)
    {
        using (DbConnection con = connection())
        {
            con.Open();
            return command(con, sql, null, "text").ExecuteNonQuery();
        }
    }

    public DataSet select_method_wo_parameter(string sql, string type)
    {
        return select_method(sql, null, type);
    }

    /// <summary>A table per result set ("text" runs SQL, anything else a stored procedure), with the
    /// hashtable's entries as parameters; at least one table, empty for an empty command.</summary>
    public DataSet select_method(string sql, Hashtable hat, string type)
    {
        DataSet ds = new DataSet();
        if (sql.Trim() != "")
        {
            using (DbConnection con = connection())
            {
                DbDataAdapter da = factory.CreateDataAdapter();
                da.SelectCommand = command(con, sql, hat, type);
                da.Fill(ds);
            }
        }
        if (ds.Tables.Count == 0)
            ds.Tables.Add();
        return ds;
    }
}
