/*
 * Contact detail page. Page_Load reads the contact URI and company name from session. On first
 * view it fetches the contact with Contact.GetContact and writes its name and eleven labelled
 * fields into two labels. The three links only redirect.
 */
namespace ITA
{
	using System;
	using System.Resources;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Shows the chosen contact's name and details, with links to edit or delete it and back to the
	/// contacts.
	/// </summary>
	public class WFContactIssue : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.Label LabelContactName;
		protected System.Web.UI.WebControls.Label LabelDetails;
		protected System.Web.UI.WebControls.TextBox TextSubTitle;
		protected System.Web.UI.WebControls.LinkButton LinkEditContact;
		protected System.Web.UI.WebControls.LinkButton LinkDeleteContact;
		protected System.Web.UI.WebControls.LinkButton LinkContacts;

		protected string m_ContactUri;

		public WFContactIssue()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			LinkEditContact.Click += new System.EventHandler(LinkEditContact_Click);
			LinkDeleteContact.Click += new System.EventHandler(LinkDeleteContact_Click);
			LinkContacts.Click += new System.EventHandler(LinkContacts_Click);
			Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text = "";
			try
			{
				Session[Common.SessionActive].ToString();
				// A missing contact URI or company name is treated like an ended session, since
				// either ToString throws into the same catch.
				m_ContactUri = Session[Common.SessionContactUri].ToString();
				TextSubTitle.Text = Session[Common.SessionCompanyName].ToString();
			}
			catch
			{
				Response.Redirect("WFSessEnd.aspx");
				return;
			}

			if (!Page.IsPostBack)
			{
				try
				{
					ResourceManager rm = new ResourceManager("ITA.Application", typeof(WFContactIssue).Module.Assembly);
					LabelTitle.Text = rm.GetString("All_Title");
					LabelPageName.Text = rm.GetString("ContactIssue_PageName");
					LinkEditContact.Text = rm.GetString("ContactIssue_Link_EditContact");
					LinkDeleteContact.Text = rm.GetString("DeleteContact_Link_DeleteContact");
					LinkContacts.Text = rm.GetString("ContactIssue_Link_Contacts");

					Contact thisContact = new Contact();
					thisContact.GetContact(m_ContactUri);
					// A label's text is written out as raw HTML, so the store values are encoded,
					// while the "<br />" added below stays markup.
					LabelContactName.Text = Server.HtmlEncode(thisContact.FirstName + " " + thisContact.LastName);
					// The array holds pairs of resource suffix and value. At i = 0 the loop looks
					// up "Contacts_Static_JobTitle" and appends it with the encoded Title.
					string[] details = { "JobTitle", thisContact.Title, "WebPage", thisContact.Webpage, "Email", thisContact.Email,
						"BusinessPhone", thisContact.BusinessPhone, "BusinessFax", thisContact.BusinessFax, "MobilePhone", thisContact.MobilePhone,
						"Street", thisContact.Street, "City", thisContact.City, "State", thisContact.State, "Code", thisContact.Code, "Country", thisContact.Country };
					for (int i = 0; i < details.Length; i += 2)
						LabelDetails.Text += rm.GetString("Contacts_Static_" + details[i]) + ": " + Server.HtmlEncode(details[i + 1]) + "<br />";
				}
				catch (Exception ex)
				{
					// A failed read, such as the 404 WebException for a deleted contact, shows its
					// message; labels already set keep their text.
					LabelErrorText.Text = ex.Message;
				}
			}
		}

		private void LinkEditContact_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFEditContact.aspx");
		}

		private void LinkDeleteContact_Click(object sender, System.EventArgs e)
		{
			// The contact URI and name set by WFContacts stay in session across this redirect.
			Response.Redirect("WFDeleteContact.aspx");
		}

		private void LinkContacts_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFContacts.aspx");
		}
	}
}
