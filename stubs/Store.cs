// A stand-in for the mail server's WebDAV store, which can't be had here. It keeps folders and items
// with their properties in memory, loaded at start from a seed file, and answers the requests that
// HTTPProtocolHandler sends: PROPFIND (depth 0), PROPPATCH, MKCOL, SEARCH, MOVE, DELETE and GET.
// It asks for no sign-in. Usage: mono Store.exe PORT SEED-FILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

class Store
{
	// Resources by unescaped path; folder paths end in '/'. Each maps property names to values.
	static readonly SortedDictionary<string, Dictionary<string, string>> Resources = new SortedDictionary<string, Dictionary<string, string>>(StringComparer.Ordinal);

	static void Main(string[] args)
	{
		Load(args[1]);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:" + args[0] + "/");
		listener.Start();
		Console.WriteLine("store listening on " + args[0]);
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try { Answer(context); }
			catch (Exception ex) { Console.WriteLine(ex); context.Response.StatusCode = 400; }
			context.Response.Close();
		}
	}

	// Seed lines: the first is the root path; then "@p=namespace" defines a prefix, and a path
	// relative to the root is followed by tab-separated "p:name=value" properties.
	static void Load(string file)
	{
		string[] lines = File.ReadAllLines(file).Where(l => l.Length > 0 && l[0] != '#').ToArray();
		Dictionary<string, string> prefixes = new Dictionary<string, string>();
		foreach (string line in lines.Skip(1))
		{
			string[] parts = line.Split('\t');
			if (line[0] == '@')
			{
				prefixes[line.Substring(1, line.IndexOf('=') - 1)] = line.Substring(line.IndexOf('=') + 1);
				continue;
			}
			Dictionary<string, string> props = Create(lines[0] + parts[0]);
			foreach (string prop in parts.Skip(1))
			{
				int colon = prop.IndexOf(':'), equals = prop.IndexOf('=');
				props[prefixes[prop.Substring(0, colon)] + prop.Substring(colon + 1, equals - colon - 1)] = prop.Substring(equals + 1);
			}
		}
	}

	// Creates a resource and the folders above it.
	static Dictionary<string, string> Create(string path)
	{
		if (path != "/" && !Resources.ContainsKey(Parent(path)))
			Create(Parent(path));
		if (!Resources.ContainsKey(path))
			Resources[path] = new Dictionary<string, string>();
		return Resources[path];
	}

	static string Parent(string path)
	{
		return path.Substring(0, path.TrimEnd('/').LastIndexOf('/') + 1);
	}

	static string PathOf(Uri uri)
	{
		return Uri.UnescapeDataString(uri.AbsolutePath);
	}

	static void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string path = PathOf(request.Url);
		string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
		bool exists = Resources.ContainsKey(path);
		int status = exists ? 200 : 404;
		StringBuilder answer = new StringBuilder();
		context.Response.Headers["MS-WebStorage"] = "stand-in/1.0";

		// For GET, or any method not handled below, an existing path gets 200 and an empty body,
		// whereas a WebDAV server sends the resource's content for GET.
		switch (request.HttpMethod)
		{
			case "PROPFIND":
				// Requested properties with no value are left out of the single 200 propstat,
				// whereas a WebDAV server lists them in a propstat with status 404.
				if (exists)
					status = Multistatus(answer, new string[] { path }, Props(Parse(body), "propfind").Select(e => e.NamespaceURI + e.LocalName).ToArray(), request.Url);
				break;
			case "PROPPATCH":
				status = Resources.ContainsKey(Parent(path)) ? 207 : 409;
				if (status == 207)
				{
					Dictionary<string, string> props = Create(path);
					XmlDocument doc = Parse(body);
					foreach (XmlElement prop in Props(doc, "set"))
						props[prop.NamespaceURI + prop.LocalName] = prop.InnerText;
					foreach (XmlElement prop in Props(doc, "remove"))
						props.Remove(prop.NamespaceURI + prop.LocalName);
					Multistatus(answer, new string[] { path }, new string[0], request.Url);
				}
				break;
			case "MKCOL":
				status = exists ? 405 : Resources.ContainsKey(Parent(path)) ? 201 : 409;
				if (status == 201)
					Create(path.EndsWith("/") ? path : path + "/");
				break;
			case "SEARCH":
				if (exists)
					status = Search(context, answer, body);
				break;
			case "MOVE":
				string destination = PathOf(new Uri(request.Headers["Destination"]));
				if (path.EndsWith("/") && !destination.EndsWith("/"))
					destination += "/";
				// An existing destination always gives 412, whatever the Overwrite header says; in
				// WebDAV, Overwrite defaults to T, and the move then replaces the destination.
				if (exists)
					status = Resources.ContainsKey(destination) ? 412 : Resources.ContainsKey(Parent(destination)) ? 201 : 409;
				if (status == 201)
				{
					foreach (string old in Subtree(path))
					{
						Resources[destination + old.Substring(path.Length)] = Resources[old];
						Resources.Remove(old);
					}
				}
				break;
			case "DELETE":
				foreach (string old in Subtree(path))
					Resources.Remove(old);
				break;
		}
		context.Response.StatusCode = status;
		byte[] data = Encoding.UTF8.GetBytes(answer.ToString());
		context.Response.ContentType = "text/xml";
		context.Response.OutputStream.Write(data, 0, data.Length);
	}

	static string[] Subtree(string path)
	{
		return Resources.Keys.Where(k => k == path || (path.EndsWith("/") && k.StartsWith(path))).ToArray();
	}

	static IEnumerable<XmlElement> Props(XmlDocument doc, string action)
	{
		return doc.GetElementsByTagName(action, "DAV:").Cast<XmlElement>()
			.SelectMany(a => a.GetElementsByTagName("prop", "DAV:").Cast<XmlElement>())
			.SelectMany(p => p.ChildNodes.OfType<XmlElement>());
	}

	static XmlDocument Parse(string body)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(body);
		return doc;
	}

	// SELECT "p", ... FROM SCOPE('shallow traversal of "URI"') [WHERE "DAV:isfolder" = true|false]
	// [ORDER BY "p" [DESC]], over the children of the scope folder; a "Range: rows=a-b" header
	// keeps only those rows and is answered with the total in Content-Range.
	static int Search(HttpListenerContext context, StringBuilder answer, string body)
	{
		string sql = Parse(body).GetElementsByTagName("sql", "DAV:")[0].InnerText;
		Match m = Regex.Match(sql, "^\\s*SELECT (.+?) FROM SCOPE\\('shallow traversal of \"([^\"]*)\"'\\)(?: WHERE \"DAV:isfolder\" = (true|false))?(?: ORDER BY \"([^\"]+)\"( DESC)?)?\\s*$", RegexOptions.IgnoreCase);
		// Only this narrow form of query is understood, and anything else gets 400, while the mail
		// server's search accepts much wider SQL.
		if (!m.Success)
			return 400;
		string[] names = Regex.Matches(m.Groups[1].Value, "\"([^\"]+)\"").Cast<Match>().Select(n => n.Groups[1].Value).ToArray();
		Uri url = new Uri(m.Groups[2].Value);
		string scope = PathOf(url);
		if (!Resources.ContainsKey(scope))
			return 404;
		IEnumerable<string> rows = Resources.Keys.Where(k => k.StartsWith(scope) && k != scope && k.Substring(scope.Length).TrimEnd('/').IndexOf('/') < 0);
		if (m.Groups[3].Success)
			rows = rows.Where(k => k.EndsWith("/") == (m.Groups[3].Value.ToLower() == "true"));
		if (m.Groups[4].Success)
			rows = rows.OrderBy(k => Property(k, m.Groups[4].Value, url), StringComparer.OrdinalIgnoreCase);
		if (m.Groups[5].Success)
			rows = rows.Reverse();
		string[] all = rows.ToArray();
		Match range = Regex.Match(context.Request.Headers["Range"] ?? "", "rows=(\\d+)-(\\d+)");
		if (range.Success)
		{
			int first = int.Parse(range.Groups[1].Value), last = Math.Min(int.Parse(range.Groups[2].Value), all.Length - 1);
			context.Response.Headers["Content-Range"] = "rows " + first + "-" + last + "; total=" + all.Length;
			all = all.Skip(first).Take(Math.Max(0, last - first + 1)).ToArray();
		}
		return Multistatus(answer, all, names, url);
	}

	// DAV:href, DAV:displayname and DAV:isfolder are computed; other properties are as stored.
	static string Property(string path, string name, Uri url)
	{
		if (name == "DAV:href")
			return url.GetLeftPart(UriPartial.Authority) + string.Join("/", path.Split('/').Select(Uri.EscapeDataString));
		if (name == "DAV:isfolder")
			return path.EndsWith("/") ? "1" : "0";
		string value;
		if (Resources[path].TryGetValue(name, out value))
			return value;
		return name == "DAV:displayname" ? path.TrimEnd('/').Substring(path.TrimEnd('/').LastIndexOf('/') + 1) : null;
	}

	static int Multistatus(StringBuilder answer, string[] paths, string[] names, Uri url)
	{
		answer.Append("<?xml version=\"1.0\"?><a:multistatus xmlns:a=\"DAV:\">");
		foreach (string path in paths)
		{
			answer.Append("<a:response><a:href>" + SecurityElement.Escape(Property(path, "DAV:href", url)) + "</a:href><a:propstat><a:status>HTTP/1.1 200 OK</a:status><a:prop>");
			foreach (string name in names)
			{
				string value = Property(path, name, url);
				int split = name.LastIndexOfAny(new char[] { ':', '/' }) + 1;
				if (value != null)
					answer.Append("<b:" + name.Substring(split) + " xmlns:b=\"" + name.Substring(0, split) + "\">" + SecurityElement.Escape(value) + "</b:" + name.Substring(split) + ">");
			}
			answer.Append("</a:prop></a:propstat></a:response>");
		}
		answer.Append("</a:multistatus>");
		return 207;
	}
}
