using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExamTimeTable.Tests
{
    /// <summary>Drives the page as a browser does: one session, the form's fields posted back with
    /// the changes a user makes, the event target of an auto-postback or a grid's button.</summary>
    public sealed class Browser
    {
        static readonly string Url = Environment.GetEnvironmentVariable("ETT_URL")
            ?? "http://127.0.0.1:8088/ExamTimeTable.aspx?Degree_code=50";
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        Dictionary<string, string> fields = new Dictionary<string, string>();

        public string Html { get; private set; }

        public Browser()
        {
            Db.Reset();
            Read(client.GetStringAsync(Url).Result);
        }

        /// <summary>Sets a field by the end of its name ("ddlmmdd", "cbl_Holydays$6"); null unticks a box.</summary>
        public Browser Set(string name, string value)
        {
            string key = fields.Keys.FirstOrDefault(k => k.EndsWith("$" + name)) ?? "ctl00$MainContent$" + name;
            if (value == null) fields.Remove(key); else fields[key] = value;
            return this;
        }

        /// <summary>Ticks or clears a check box as a browser does, posting its value attribute.</summary>
        public Browser Tick(string name, bool ticked = true)
        {
            var box = Regex.Match(Html, "<input[^>]*name=\"[^\"]*\\$" + Regex.Escape(name) + "\"[^>]*>");
            return Set(name, ticked ? Attributes(box.Value).GetValueOrDefault("value", "on") : null);
        }

        /// <summary>Posts the form as the control named raises its postback (a list, a box, a grid cell "row,col").</summary>
        public Browser PostBack(string name, string argument = "")
        {
            return Post(Control(name), argument, null);
        }

        public Browser Click(string button)
        {
            return Post("", "", Control(button));
        }

        Browser Post(string target, string argument, string button)
        {
            var form = new Dictionary<string, string>(fields) { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument };
            if (button != null) form[button] = "x";
            Read(client.PostAsync(Url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
            return this;
        }

        string Control(string name)
        {
            var match = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(name) + ")\"");
            return match.Success ? match.Groups[1].Value : "ctl00$MainContent$" + name;
        }

        void Read(string html)
        {
            Html = html;
            Assert.False(Text("errmsg").Contains("Exception"), Text("errmsg"));
            fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                var a = Attributes(input.Value);
                string type = a.GetValueOrDefault("type", "text");
                if (!a.ContainsKey("name") || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && !a.ContainsKey("checked")) continue;
                fields[a["name"]] = a.GetValueOrDefault("value", type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                var options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>").Select(o => Attributes(o.Value)).ToList();
                var chosen = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
                if (chosen != null) fields[Attributes(select.Groups[1].Value)["name"]] = chosen.GetValueOrDefault("value", "");
            }
        }

        static Dictionary<string, string> Attributes(string tag)
        {
            return Regex.Matches(tag, "([\\w:-]+)=\"([^\"]*)\"").GroupBy(m => m.Groups[1].Value)
                .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
        }

        public string Field(string name)
        {
            return fields.FirstOrDefault(f => f.Key.EndsWith("$" + name)).Value;
        }

        public bool Shows(string id)
        {
            return Regex.IsMatch(Html, "id=\"[^\"]*_" + Regex.Escape(id) + "\"");
        }

        /// <summary>The text of the element whose id ends with the name, "" when it is not shown.</summary>
        public string Text(string id)
        {
            var match = Regex.Match(Html, "id=\"[^\"]*_" + Regex.Escape(id) + "\"[^>]*>([^<]*)");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value).Trim() : "";
        }

        /// <summary>The texts of a list's options (or a check box list's labels).</summary>
        public List<string> Options(string id)
        {
            var select = Regex.Match(Html, "<select[^>]*id=\"[^\"]*_" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            if (select.Success)
                return Regex.Matches(select.Groups[1].Value, ">([^<]*)</option>").Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
            return Regex.Matches(Html, "<label for=\"[^\"]*_" + Regex.Escape(id) + "_\\d+\">([^<]*)</label>").Select(m => m.Groups[1].Value).ToList();
        }

        /// <summary>A grid's rows of cell texts (an input's value for an input or button cell), header rows first.</summary>
        public List<string[]> Grid(string id)
        {
            var table = Regex.Match(Html, "<table id=\"[^\"]*_" + Regex.Escape(id) + "\".*?</table>", RegexOptions.Singleline);
            Assert.True(table.Success, id + " is not shown");
            return Regex.Matches(table.Value, "<tr>(.*?)</tr>", RegexOptions.Singleline).Select(row =>
                Regex.Matches(row.Groups[1].Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline).Select(cell =>
                {
                    var input = Regex.Match(cell.Groups[1].Value, "value=\"([^\"]*)\"");
                    return WebUtility.HtmlDecode(input.Success ? input.Groups[1].Value : cell.Groups[1].Value).Trim();
                }).ToArray()).ToList();
        }
    }

    /// <summary>The database the site runs on, as the tests read and reset it.</summary>
    public static class Db
    {
        static readonly string Connection = Environment.GetEnvironmentVariable("ETT_DB")
            ?? "Host=127.0.0.1;Port=5499;Database=erp;Username=erp;Password=erp";

        /// <summary>Empties every table and loads the sample data again.</summary>
        public static void Reset()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "src", "App_Data", "sample.sql"))) dir = Path.GetDirectoryName(dir);
            string tables = Scalar("select string_agg(tablename, ',') from pg_tables where schemaname = 'public'");
            Execute("truncate " + tables + " restart identity; " + File.ReadAllText(Path.Combine(dir, "src", "App_Data", "sample.sql")));
        }

        public static string Scalar(string sql)
        {
            using var connection = new NpgsqlConnection(Connection);
            connection.Open();
            return Convert.ToString(new NpgsqlCommand(sql, connection).ExecuteScalar());
        }

        public static void Execute(string sql)
        {
            using var connection = new NpgsqlConnection(Connection);
            connection.Open();
            new NpgsqlCommand(sql, connection).ExecuteNonQuery();
        }
    }
}
