/*
 * Issue list page. The session check reads the company's issues folder URI and name. The first
 * view binds IssueGrid to the issues ordered by title, and a row command stores that row's key in
 * session before opening WFIssueDetail.
 */
namespace ITA
{
	using System;
	using System.Resources;
	using System.Web.UI.WebControls;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Lists the company's issues with a Select command per row, which hands the issue's URI to
	/// WFIssueDetail.
	/// </summary>
	public class WFIssues : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid IssueGrid;
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.TextBox TextSubTitle;
		protected System.Web.UI.WebControls.LinkButton LinkHomePage;

		public WFIssues()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			IssueGrid.ItemCommand += new DataGridCommandEventHandler(Issue_ItemCommand);
			LinkHomePage.Click += new System.EventHandler(LinkHomePage_Click);
			Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text = "";
			string issuesUri;
			try
			{
				Session[Common.SessionActive].ToString();
				// issuesUri is local to Page_Load; the row command does not search again.
				issuesUri = Session[Common.SessionIssuesBaseUri].ToString();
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
					ResourceManager rm = new ResourceManager("ITA.Application", typeof(WFIssues).Module.Assembly);
					LabelTitle.Text = rm.GetString("All_Title");
					LabelPageName.Text = rm.GetString("Issues_PageName");
					LinkHomePage.Text = rm.GetString("All_Link_HomePage");
					IssueGrid.DataSource = new Issues().IssuesDataView(issuesUri);
					IssueGrid.DataBind();
				}
				catch (Exception ex)
				{
					// A failed search leaves the grid empty and shows the message.
					LabelErrorText.Text = ex.Message;
				}
			}
		}

		private void Issue_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys is filled when the grid is bound and kept in view state, so the postback
			// needs no new search. Unlike in WFContacts, a change in the folder since the list was
			// shown does not shift the chosen row.
			Session[Common.SessionIssueUri] = IssueGrid.DataKeys[e.Item.ItemIndex].ToString();
			Response.Redirect("WFIssueDetail.aspx");
		}

		private void LinkHomePage_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("default.aspx");
		}
	}
}
