/*
 * Company list page. After the same session check as the other pages, the first view binds
 * CompanyGrid to Company.CompaniesDataView over the application's base folder. A row command
 * stores that row's name and folder URI in session and then moves on.
 */
namespace ITA
{
	using System;
	using System.Resources;
	using System.Web.UI.WebControls;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Lists the companies with an Edit command per row, which hands the company's name and folder
	/// to WFEditCompany.
	/// </summary>
	public class WFCompanies : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid CompanyGrid;
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.LinkButton LinkHomePage;

		public WFCompanies()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			CompanyGrid.ItemCommand += new DataGridCommandEventHandler(Company_ItemCommand);
			LinkHomePage.Click += new System.EventHandler(LinkHomePage_Click);
			Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text = "";
			try
			{
				Session[Common.SessionActive].ToString();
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
					int companies, startRow;
					// A page index and size of 0 make startRow 0, and false skips the issue search
					// for each company, so Active, Resolved, Closed and Total all stay 0.
					CompanyGrid.DataSource = new Company().CompaniesDataView(Session[Common.SessionAppBaseUri].ToString(), out companies, out startRow, 0, 0, false);
					CompanyGrid.DataBind();
				}
				catch (Exception ex)
				{
					// A failed search shows its message and leaves the grid unbound.
					LabelErrorText.Text = ex.Message;
				}
			}
		}

		private void PageLocalization()
		{
			ResourceManager rm = new ResourceManager("ITA.Application", typeof(WFCompanies).Module.Assembly);
			LabelTitle.Text = rm.GetString("All_Title");
			LabelPageName.Text = rm.GetString("Companies_PageName");
			LinkHomePage.Text = rm.GetString("All_Link_HomePage");
		}

		private void Company_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// Cell 1 holds the company name and cell 2 its folder URI, as on the home page.
			Session[Common.SessionCompanyName] = e.Item.Cells[1].Text;
			Session[Common.SessionCompanyUri] = e.Item.Cells[2].Text;
			// The same folder URI from cell 2 is stored under both the company key and the company
			// contact key.
			Session[Common.SessionCompanyContactUri] = e.Item.Cells[2].Text;
			Response.Redirect("WFEditCompany.aspx");
		}

		private void LinkHomePage_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("default.aspx");
		}
	}
}
