using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Clinica.Tests
{
	/// <summary>One visitor of the running site: keeps its cookies and posts forms back as a browser does.</summary>
	public sealed class Browser
	{
		static readonly Uri Base = new Uri(Environment.GetEnvironmentVariable("CLINICA_URL") ?? "http://127.0.0.1:8080/");
		readonly CookieContainer cookies = new CookieContainer();
		readonly HttpClient client;
		readonly Stack<(string, Uri)> history = new Stack<(string, Uri)>();

		public Browser() => client = new HttpClient(new HttpClientHandler { CookieContainer = cookies }) { BaseAddress = Base };

		public string Html { get; private set; }
		public Uri Url { get; private set; }

		public void Open(string path) => Read(client.GetAsync(path).Result);

		/// <summary>Shows the page before, as the browser keeps it, without asking the site.</summary>
		public void Back() => (Html, Url) = history.Pop();

		/// <summary>Forgets the session cookie, as when the session expires or the site restarts.</summary>
		public void LoseSession()
		{
			foreach (Cookie cookie in cookies.GetCookies(Base))
				cookie.Expired = true;
		}

		/// <summary>Posts the form with its hidden, text and selected values, the given changes and the event target.</summary>
		public void PostBack(string target, params (string id, string value)[] changes)
		{
			var fields = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(Html, "<input ([^>]*)>"))
			{
				string type = Attr(input.Value, "type");
				if (type == "hidden" || type == "text")
					fields[Attr(input.Value, "name")] = Attr(input.Value, "value") ?? "";
			}
			foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
			{
				var options = Regex.Matches(select.Groups[2].Value, "<option (selected=\"selected\" )?value=\"([^\"]*)\"");
				var chosen = options.FirstOrDefault(o => o.Groups[1].Success) ?? options.First();
				fields[select.Groups[1].Value] = WebUtility.HtmlDecode(chosen.Groups[2].Value);
			}
			fields["__EVENTTARGET"] = target;
			fields["__EVENTARGUMENT"] = "";
			foreach (var (id, value) in changes)
				fields[Name(id)] = value;
			string action = Attr(Regex.Match(Html, "<form [^>]*>").Value, "action");
			Read(client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(fields)).Result);
		}

		/// <summary>Clicks a submit button, with the form's values and the given changes.</summary>
		public void Click(string buttonId, params (string id, string value)[] changes)
		{
			PostBack("", changes.Append((buttonId, Value(buttonId))).ToArray());
		}

		/// <summary>Clicks the post-back link with that text, the first after the given text.</summary>
		public void ClickLink(string text, string after = "")
		{
			string rest = Html.Substring(Html.IndexOf(after, StringComparison.Ordinal));
			var link = Regex.Match(rest, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\"[^>]*>" + Regex.Escape(text) + "</a>");
			Assert.True(link.Success, "no link " + text + " after " + after);
			PostBack(link.Groups[1].Value);
		}

		/// <summary>The full form name of the control with that ID.</summary>
		public string Name(string id) => Regex.Match(Html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;

		public string Value(string id) => Attr(Regex.Match(Html, "<input [^>]*name=\"[^\"]*\\$" + id + "\"[^>]*>").Value, "value") ?? "";

		/// <summary>The options of a select, as value and text, and the selected value.</summary>
		public (List<(string value, string text)> options, string selected) Select(string id)
		{
			string body = Regex.Match(Html, "<select name=\"[^\"]*\\$" + id + "\".*?</select>", RegexOptions.Singleline).Value;
			var options = Regex.Matches(body, "<option (selected=\"selected\" )?value=\"([^\"]*)\">([^<]*)</option>");
			return (options.Select(o => (o.Groups[2].Value, WebUtility.HtmlDecode(o.Groups[3].Value))).ToList(),
				options.FirstOrDefault(o => o.Groups[1].Success)?.Groups[2].Value);
		}

		/// <summary>The doctors shown in DataGrid1: name, specialty and the name's link.</summary>
		public List<(string nome, string especialidade, string href)> Grid()
		{
			string table = Regex.Match(Html, "<table [^>]*DataGrid1.*?</table>", RegexOptions.Singleline).Value;
			return Regex.Matches(table, "<td><a href=\"(cadmedico[^\"]*)\">([^<]*)</a></td><td>([^<]*)</td>")
				.Select(m => (WebUtility.HtmlDecode(m.Groups[2].Value), WebUtility.HtmlDecode(m.Groups[3].Value), m.Groups[1].Value)).ToList();
		}

		void Read(HttpResponseMessage response)
		{
			if (Html != null)
				history.Push((Html, Url));
			Url = response.RequestMessage.RequestUri;
			Html = response.Content.ReadAsStringAsync().Result;
			Assert.True(response.IsSuccessStatusCode, Html);
		}

		static string Attr(string tag, string name)
		{
			var m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}
	}

	/// <summary>The site's database, reached with the connection string in web/web.config.</summary>
	public static class Db
	{
		public const int Cardiologia = 1, ClinicaGeral = 2, Dermatologia = 3;

		static readonly string ConnectionString = XDocument.Load(WebConfig()).Descendants("add")
			.First(a => (string)a.Attribute("key") == "conn.ConnectionString").Attribute("value").Value;

		static string WebConfig()
		{
			for (var dir = new DirectoryInfo(AppContext.BaseDirectory); ; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "web", "web.config")))
					return Path.Combine(dir.FullName, "web", "web.config");
		}

		/// <summary>Replaces every doctor with these; returns their codes, in the same order.</summary>
		public static int[] Reset(params (string nome, int especialidade)[] medicos)
		{
			using var conn = new FbConnection(ConnectionString);
			conn.Open();
			new FbCommand("delete from MEDICO", conn).ExecuteNonQuery();
			return medicos.Select(m =>
			{
				var insert = new FbCommand("insert into MEDICO values (0, @nome, @esp, '1234', 'M') returning COD_MEDICO", conn);
				insert.Parameters.AddWithValue("@nome", m.nome);
				insert.Parameters.AddWithValue("@esp", m.especialidade);
				return (int)insert.ExecuteScalar();
			}).ToArray();
		}

		public static List<(int cod, string nome, int especialidade, string crm, string sexo)> Medicos()
		{
			using var conn = new FbConnection(ConnectionString);
			conn.Open();
			using var reader = new FbCommand("select COD_MEDICO, NOME, COD_ESPECIALIDADE, CRM, SEXO from MEDICO order by COD_MEDICO", conn).ExecuteReader();
			var list = new List<(int, string, int, string, string)>();
			while (reader.Read())
				list.Add((reader.GetInt32(0), reader.GetString(1), reader.GetInt32(2), reader.GetString(3), reader.GetString(4)));
			return list;
		}
	}
}
