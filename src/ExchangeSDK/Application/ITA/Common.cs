using System;

namespace ExchangeSDK.Application.ITA
{
	/// <summary>
	/// Names shared by the pages and the library: the application and session keys, the folder and
	/// item names inside a company folder, and the credentials that HTTPProtocolHandler copies when
	/// it is constructed. The application keys are also the appSettings keys of web.config.
	/// </summary>
	public class Common
	{
		public const string ApplicationBaseUri = "BaseUri";
		public const string ApplicationUsername = "Username";
		public const string ApplicationPassword = "Password";
		public const string ApplicationDomain = "Domain";

		public const string SessionActive = "Session_active";
		public const string SessionAppBaseUri = "App_base_uri";
		public const string SessionCompanyName = "Company_name";
		public const string SessionCompanyBaseUri = "Company_base_uri";
		public const string SessionContactsBaseUri = "Contacts_base_uri";
		public const string SessionIssuesBaseUri = "Issues_base_uri";
		public const string SessionCompanyUri = "Company_uri";
		public const string SessionCompanyContactUri = "Company_contact_uri";
		public const string SessionContactUri = "Contact_uri";
		public const string SessionContactName = "Contact_name";
		public const string SessionIssueUri = "Issue_uri";
		public const string SessionIssueTitle = "Issue_title";
		public const string SessionIssueStatus = "Issue_status";
		public const string SessionIssueReferenceID = "Issue_reference_id";
		public const string SessionIssueComment = "Issue_comment";
		public const string SessionIssueCommentDate = "Issue_comment_date";

		public const string ContactsFolder = "Contacts";
		public const string IssuesFolder = "Issues";
		public const string CompanyContactItemName = "CompanyContact";

		// Set by WFMain from Application state; null until then.
		public static string Username;
		public static string Password;
		public static string Domain;

		// Characters that cannot stand in a folder name of the store.
		private const string SpecialChars = "/\\:*?\"<>|#%&'";

		/// <summary>
		/// Returns true, with the first offending character, when the text holds a special character
		/// that is not in charsToIgnore.
		/// </summary>
		public static bool ParseForSpecialChars(string text, string charsToIgnore, out string badCharFound)
		{
			foreach (char c in text)
			{
				if (SpecialChars.IndexOf(c) >= 0 && charsToIgnore.IndexOf(c) < 0)
				{
					badCharFound = c.ToString();
					return true;
				}
			}
			badCharFound = "";
			return false;
		}
	}
}
