using System;
using System.Data;
using System.Security;
using System.Text;
using System.Xml;
using ExchangeSDK.DAV;

namespace ExchangeSDK.Application.ITA
{
	/// <summary>
	/// Folder operations for the pages, and the request bodies and answer parsing that the other
	/// classes of this namespace share. A property name is its namespace followed by its local name,
	/// such as "urn:schemas:contacts:sn"; the tables these methods return have a column "href" and
	/// one column per property, named by its local name.
	/// </summary>
	public class Utility
	{
		public static void RenameFolder(string oldUri, string newUri)
		{
			HTTPProtocolHandler handler = new HTTPProtocolHandler();
			handler.Rename(oldUri, newUri);
		}

		internal static DataTable Propfind(string uri, string[] names)
		{
			string body = "<?xml version=\"1.0\"?><a:propfind xmlns:a=\"DAV:\"><a:prop>" + PropElements(names, null) + "</a:prop></a:propfind>";
			return Multistatus(new HTTPProtocolHandler().Propfind(uri, body), names);
		}

		internal static void Proppatch(string uri, string[] names, string[] values)
		{
			string body = "<?xml version=\"1.0\"?><a:propertyupdate xmlns:a=\"DAV:\"><a:set><a:prop>" + PropElements(names, values) + "</a:prop></a:set></a:propertyupdate>";
			new HTTPProtocolHandler().Proppatch(uri, body);
		}

		/// <summary>
		/// The folders (or the items) directly inside folderUri. The SQL holds property names, the
		/// folder URI and constants only.
		/// </summary>
		internal static DataTable Search(string folderUri, string[] names, bool folders, string orderBy)
		{
			StringBuilder sql = new StringBuilder("SELECT \"DAV:href\"");
			foreach (string name in names)
				sql.Append(", \"" + name + "\"");
			sql.Append(" FROM SCOPE('shallow traversal of \"" + folderUri + "\"') WHERE \"DAV:isfolder\" = " + (folders ? "true" : "false"));
			if (orderBy != null)
				sql.Append(" ORDER BY \"" + orderBy + "\"");
			string body = "<?xml version=\"1.0\"?><a:searchrequest xmlns:a=\"DAV:\"><a:sql>" + SecurityElement.Escape(sql.ToString()) + "</a:sql></a:searchrequest>";
			return Multistatus(new HTTPProtocolHandler().Search(folderUri, body), names);
		}

		private static string Namespace(string name)
		{
			return name.Substring(0, name.LastIndexOfAny(new char[] { ':', '/' }) + 1);
		}

		private static string Local(string name)
		{
			return name.Substring(Namespace(name).Length);
		}

		private static string PropElements(string[] names, string[] values)
		{
			StringBuilder props = new StringBuilder();
			for (int i = 0; i < names.Length; i++)
			{
				props.Append("<b:" + Local(names[i]) + " xmlns:b=\"" + Namespace(names[i]) + "\">");
				if (values != null)
					props.Append(SecurityElement.Escape(values[i]));
				props.Append("</b:" + Local(names[i]) + ">");
			}
			return props.ToString();
		}

		private static DataTable Multistatus(string xml, string[] names)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			DataTable table = new DataTable();
			table.Columns.Add("href");
			foreach (string name in names)
				table.Columns.Add(Local(name));

			foreach (XmlElement response in doc.GetElementsByTagName("response", "DAV:"))
			{
				DataRow row = table.NewRow();
				row["href"] = response.GetElementsByTagName("href", "DAV:")[0].InnerText;
				foreach (string name in names)
				{
					XmlNodeList found = response.GetElementsByTagName(Local(name), Namespace(name));
					row[Local(name)] = found.Count > 0 ? found[0].InnerText : "";
				}
				table.Rows.Add(row);
			}
			return table;
		}
	}
}
