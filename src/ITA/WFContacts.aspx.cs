/*
 * Contact list page. Page_Load takes the company's contacts folder URI and name from session on
 * every request. On first view it binds ContactGrid to the contacts sorted by display name. A row
 * command looks the row up again and stores its href and display name before going to
 * WFContactIssue.
 */
namespace ITA
{
	using System;
	using System.Data;
	using System.Resources;
	using System.Web.UI.WebControls;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Lists the company's contacts with a Select command per row, which hands the contact's URI
	/// and name to WFContactIssue.
	/// </summary>
	public class WFContacts : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid ContactGrid;
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.TextBox TextSubTitle;
		protected System.Web.UI.WebControls.LinkButton LinkHomePage;

		protected string m_ContactsUri;

		public WFContacts()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			ContactGrid.ItemCommand += new DataGridCommandEventHandler(Contact_ItemCommand);
			LinkHomePage.Click += new System.EventHandler(LinkHomePage_Click);
			Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text = "";
			try
			{
				Session[Common.SessionActive].ToString();
				// This is set on postbacks too, because Contact_ItemCommand runs after Load and
				// searches the same folder.
				m_ContactsUri = Session[Common.SessionContactsBaseUri].ToString();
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
					PageLocalization();
					ContactGrid.DataSource = new Contact().ContactsSmallDataView(m_ContactsUri);
					ContactGrid.DataBind();
				}
				catch (Exception ex)
				{
					// Any failure of the search or the bind appears in the error label, and the
					// grid stays empty.
					LabelErrorText.Text = ex.Message;
				}
			}
		}

		private void PageLocalization()
		{
			ResourceManager rm = new ResourceManager("ITA.Application", typeof(WFContacts).Module.Assembly);
			LabelTitle.Text = rm.GetString("All_Title");
			LabelPageName.Text = rm.GetString("Contacts_PageName");
			LinkHomePage.Text = rm.GetString("All_Link_HomePage");
		}

		private void Contact_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// The row is found by position, so it matches only while the folder's contacts are as
			// they were when shown; an index past the end throws, and its message is shown.
			try
			{
				// The list is read again, in the order it was shown, for the chosen row.
				DataRowView contact = new Contact().ContactsSmallDataView(m_ContactsUri)[e.Item.ItemIndex];
				Session[Common.SessionContactUri] = contact["href"].ToString();
				Session[Common.SessionContactName] = contact["DisplayName"].ToString();
			}
			catch (Exception ex)
			{
				LabelErrorText.Text = ex.Message;
				return;
			}
			// This line is reached only when both session values were set.
			Response.Redirect("WFContactIssue.aspx");
		}

		private void LinkHomePage_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("default.aspx");
		}
	}
}
