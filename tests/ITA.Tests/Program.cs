using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace ITA.Tests
{
	/// <summary>
	/// Starts the program as the README's start command does, on the tests' own ports, and stops it
	/// when the tests are done.
	/// </summary>
	public class Program : IDisposable
	{
		public const string Web = "http://localhost:18080/";
		public const string Store = "http://localhost:18081/";
		public const string BaseUri = Store + "public/ITA/";
		public const string RunFolder = "/tmp/ita-tests";
		private readonly Process start;

		public Program()
		{
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "start.sh")))
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			start = Process.Start(new ProcessStartInfo("bash", "start.sh 18080 18081 " + RunFolder)
				{ WorkingDirectory = root, UseShellExecute = false, RedirectStandardOutput = true });
			if (start.StandardOutput.ReadLine() != Web)
				throw new Exception("the program did not start");
			ExchangeSDK.Application.ITA.Common.Username = "ita";
		}

		public void Dispose()
		{
			Process.Start("kill", start.Id.ToString()).WaitForExit();
		}
	}

	[CollectionDefinition("program")]
	public class ProgramCollection : ICollectionFixture<Program>
	{
	}

	/// <summary>
	/// A browser's part: GET, and post back with the form's hidden and visible fields, keeping the
	/// session cookie and following redirects.
	/// </summary>
	public class Browser
	{
		private readonly CookieContainer cookies = new CookieContainer();
		public string Url;
		public string Html;

		public Browser Get(string page)
		{
			return Send(Program.Web + page, null);
		}

		/// <summary>Clicks the nth postback link with this text, in the table row holding rowText if given.</summary>
		public Browser Click(string text, string rowText = null, int nth = 0)
		{
			string scope = rowText == null ? Html : Regex.Match(Html, "<tr>((?!</tr>).)*" + Regex.Escape(rowText) + ".*?</tr>", RegexOptions.Singleline).Value;
			MatchCollection links = Regex.Matches(scope, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + Regex.Escape(text) + "<");
			return Post(links[nth].Groups[1].Value);
		}

		/// <summary>Posts the form back to target, with changes as name, value pairs (a null value leaves the field out).</summary>
		public Browser Post(string target, params string[] changes)
		{
			Dictionary<string, string> form = Fields();
			form["__EVENTTARGET"] = target;
			form["__EVENTARGUMENT"] = "";
			for (int i = 0; i < changes.Length; i += 2)
			{
				form.Remove(changes[i]);
				if (changes[i + 1] != null)
					form[changes[i]] = changes[i + 1];
			}
			string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]+)\"").Groups[1].Value);
			return Send(new Uri(new Uri(Url), action).ToString(), string.Join("&", form.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
		}

		public Dictionary<string, string> Fields()
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
			{
				string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type");
				if (name != null && !((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")))
					form[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
				form[select.Groups[1].Value] = WebUtility.HtmlDecode(Regex.Match(select.Value, "<option (?:selected=\"selected\" )?value=\"([^\"]*)\"").Groups[1].Value);
			return form;
		}

		/// <summary>The markup inside the element with this id.</summary>
		public string Text(string id)
		{
			return Regex.Match(Html, "id=\"" + id + "\"[^>]*>([^<]*)<").Groups[1].Value;
		}

		private static string Attribute(string tag, string name)
		{
			Match m = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		private Browser Send(string url, string body)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.CookieContainer = cookies;
			if (body != null)
			{
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
					writer.Write(body);
			}
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				Url = response.ResponseUri.ToString();
				Html = reader.ReadToEnd();
			}
			return this;
		}
	}
}
