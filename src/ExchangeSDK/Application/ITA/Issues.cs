using System;
using System.Data;

namespace ExchangeSDK.Application.ITA
{
	/// <summary>
	/// An issue is a folder of the company's issues folder that holds the issue's properties; each
	/// item inside it is a comment with its text and date.
	/// </summary>
	public class Issues
	{
		public string Title = "";
		public string Status = "";
		public string ReferenceID = "";
		public string AssociatedContact = "";

		private const string NS = "urn:schemas:ita:";
		private static readonly string[] Names = { NS + "title", NS + "status", NS + "referenceid", NS + "contact" };

		public void ModifyIssue(string uri)
		{
			Utility.Proppatch(uri, Names, new string[] { Title, Status, ReferenceID, AssociatedContact });
		}

		public void GetIssue(string uri)
		{
			DataRow row = Utility.Propfind(uri, Names).Rows[0];
			Title = row["title"].ToString();
			Status = row["status"].ToString();
			ReferenceID = row["referenceid"].ToString();
			AssociatedContact = row["contact"].ToString();
		}

		/// <summary>
		/// The issues of an issues folder by title, with the columns href, title, status, referenceid
		/// and contact.
		/// </summary>
		public DataView IssuesDataView(string issuesFolderUri)
		{
			return Utility.Search(issuesFolderUri, Names, true, NS + "title").DefaultView;
		}

		/// <summary>
		/// The comments of an issue by date, with the columns href, comment and commentdate.
		/// </summary>
		public DataView CommentsDataView(string issueUri)
		{
			return Utility.Search(issueUri, new string[] { NS + "comment", NS + "commentdate" }, false, NS + "commentdate").DefaultView;
		}
	}
}
