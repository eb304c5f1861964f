 /*
  * Home page that lists companies in a paged grid and routes the user to a company's contacts or
  * issues pages. Every load marks the session active and localizes labels on the first request. It
  * then copies the base URI into Session and the credentials from Application state into the
  * static Common fields that the HTTP handler reads. Only after that does it fill the grid through
  * Company.CompaniesDataView. Paging asks the store for the new page again. A row command stores
  * the chosen company's URIs and name in Session before redirecting.
  */
 namespace ITA
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Resources;

	public class WFMain : System.Web.UI.Page
	{
		/// <summary>
		/// Columns are used by index: cell 2 holds the company name, cell 3 its base URI, and
		/// columns 2 and 4 to 7 get localized headers.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid CompanyGrid;
		protected System.Web.UI.WebControls.LinkButton LinkAdmin;
		protected System.Web.UI.WebControls.Label LabelHelp;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelStaticCompanyTotal;
		protected System.Web.UI.WebControls.Label LabelNumberCompanies;
		protected System.Web.UI.WebControls.LinkButton LinkManageCompanies;
		protected System.Web.UI.WebControls.Label LabelErrorText;

		/// <summary>
		/// These prompts are filled only by PageLocalization, which runs on the first request, so
		/// they hold text only during that request.
		/// </summary>
		protected string Loc_Prompt_NoCompany;
		protected string Loc_Prompt_Administration;
		protected string Loc_Prompt_CredentialsNotSet;

		/// <summary>
		/// Page_Init is wired here so that InitializeComponent runs and hooks Load and the control
		/// events.
		/// </summary>
		public WFMain()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		/// <summary>
		/// Runs on every load, postbacks included. A missing Application key makes ToString throw,
		/// which returns false. Values assigned before the missing key stay set.
		/// </summary>
		private bool CheckCredentials()
		{
			try
			{
				Session[ExchangeSDK.Application.ITA.Common.SessionAppBaseUri] = Application[ExchangeSDK.Application.ITA.Common.ApplicationBaseUri].ToString();
				ExchangeSDK.Application.ITA.Common.Username = Application[ExchangeSDK.Application.ITA.Common.ApplicationUsername].ToString();
				ExchangeSDK.Application.ITA.Common.Password = Application[ExchangeSDK.Application.ITA.Common.ApplicationPassword].ToString();
				ExchangeSDK.Application.ITA.Common.Domain = Application[ExchangeSDK.Application.ITA.Common.ApplicationDomain].ToString();
				return true;
			}
			catch
			{
				return false;
			}
		} // end of CheckCredentials

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Per web page initializers.
			LabelHelp.Text = "";
			LabelErrorText.Text = "";
			// Set before anything that can fail, so the session is marked active even when the
			// page shows an error.
			Session[ExchangeSDK.Application.ITA.Common.SessionActive] = true;
				
			try
			{
				// Perform localization when page first loads.
				if (!Page.IsPostBack)
					PageLocalization();
			}
			catch (Exception ex)
			{
				LabelErrorText.Text = ex.Message;
				// A localization failure stops the load before the credentials are copied and the
				// grid is filled.
				return;
			}

			// This is here to take care of the case that when web.config is written the credentials are not available.
			if (!CheckCredentials())
			{
				LabelHelp.Text = Loc_Prompt_CredentialsNotSet;
				LinkManageCompanies.Enabled = false;
				return;
			}
			LinkManageCompanies.Enabled = true;

			// On postbacks the grid is refilled only by the paging handler, not here.
			if (!Page.IsPostBack)
				PopulateCompanies();
			
		} // end of Page_Load

		private void Page_Init(object sender, System.EventArgs e)
		{
			InitializeComponent();
		} // end of Page_Init

		private void PageLocalization()
		{
			// Resource Manager for language specific information in global resource file
			// i.e. localization of text strings
			ResourceManager rm = new ResourceManager("ITA.Application", typeof(WFMain).Module.Assembly);

			try
			{
				LabelPageName.Text = rm.GetString("Home_PageName");
				LinkAdmin.Text = rm.GetString("Home_Link_Admin");
				LabelStaticCompanyTotal.Text = rm.GetString("Home_Static_TNOC");
				LabelTitle.Text = rm.GetString("All_Title");
				// These indexes must match the grid's column layout. A missing column throws, and
				// Page_Load shows that message.
				CompanyGrid.Columns[2].HeaderText = rm.GetString("Home_DataGrid_Column2");
				CompanyGrid.Columns[4].HeaderText = rm.GetString("NameOfActiveStatus");
				CompanyGrid.Columns[5].HeaderText = rm.GetString("NameOfResolvedStatus");
				CompanyGrid.Columns[6].HeaderText = rm.GetString("NameOfClosedStatus");
				CompanyGrid.Columns[7].HeaderText = rm.GetString("Home_DataGrid_Column7");

				Loc_Prompt_NoCompany = rm.GetString("Home_Prompt_NoCompany");
				Loc_Prompt_CredentialsNotSet = rm.GetString("Home_Prompt_CredentialsNotSet");
			}
			catch (Exception ex)
			{
				throw ex;
			}
		} // end of PageLocalization

		private void PopulateCompanies()
		{
			const int PAGE_SIZE = 12;
			int companies = 0;
			LabelNumberCompanies.Text = "0";

			DataView view;

			ExchangeSDK.Application.ITA.Company oCompany = new ExchangeSDK.Application.ITA.Company();

			try
			{
				int startRow = 0;
				// The base URI in Session is set by CheckCredentials, which must run first.
				// companies receives the total count across all pages, not just the rows of this
				// page.
				view = oCompany.CompaniesDataView(Session[ExchangeSDK.Application.ITA.Common.SessionAppBaseUri].ToString(), out companies, out startRow, CompanyGrid.CurrentPageIndex, PAGE_SIZE, true);
				if (view.Count == 0)
				{
					CompanyGrid.Visible = false;
					LabelHelp.Text = Loc_Prompt_NoCompany;
					LabelErrorText.Visible = true;
					return;
				}
				else
				{
					CompanyGrid.Visible = true;
					CompanyGrid.DataSource = view;
					LabelNumberCompanies.Text = companies.ToString();
					// PageSize is capped at PAGE_SIZE: a view of 12 or more rows gives 12, and a
					// view of 5 rows gives 5.
					if (view.Count > (PAGE_SIZE - 1))
					{
						CompanyGrid.PageSize = PAGE_SIZE;
					}
					else
					{
						CompanyGrid.PageSize = view.Count;
					}
					CompanyGrid.DataBind();
				}
			}
			catch (Exception ex)
			{
				// Errors from the store are shown in the label and not rethrown, so the rest of
				// the page still renders.
				LabelErrorText.Text = ex.Message;
			}
		} // end of PoplulateCompanies

		#region Web Form Designer generated code
		
		private void InitializeComponent()
		{
			LinkManageCompanies.Click += new EventHandler(this.LinkManageCompanies_Click);
			CompanyGrid.ItemCommand += new DataGridCommandEventHandler(this.Company_ItemCommand);
			CompanyGrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.Company_PageIndexChanged);
			LinkAdmin.Click += new EventHandler(this.LinkAdmin_Click);
			Load += new EventHandler(this.Page_Load);
		}
		#endregion

		private void Company_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index must be set before PopulateCompanies, which passes CurrentPageIndex to
			// the query.
			CompanyGrid.CurrentPageIndex = e.NewPageIndex;
			PopulateCompanies();		
		} // end of Company_PageIndexChanged

		private void LinkAdmin_Click(object sender, System.EventArgs e)
		{
			// Redirect to the administration page
			Response.Redirect("WFAdmin.aspx");
		} // end of LinkAdmin_Click

		private void Company_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			if (e.CommandName == "Contacts" || e.CommandName == "Issues")
			{
				// The contacts and issues folder URIs are built as the company URI from cell 3,
				// plus the folder name, plus "/".
				Session[ExchangeSDK.Application.ITA.Common.SessionContactsBaseUri] = e.Item.Cells[3].Text + ExchangeSDK.Application.ITA.Common.ContactsFolder + "/";
				Session[ExchangeSDK.Application.ITA.Common.SessionIssuesBaseUri] = e.Item.Cells[3].Text + ExchangeSDK.Application.ITA.Common.IssuesFolder + "/";
				Session[ExchangeSDK.Application.ITA.Common.SessionCompanyBaseUri] = e.Item.Cells[3].Text;
				Session[ExchangeSDK.Application.ITA.Common.SessionCompanyName] = e.Item.Cells[2].Text;
			}
			// Other command names change nothing and do not redirect.
			switch (e.CommandName)
			{
				case "Contacts":
					Response.Redirect("WFContacts.aspx");
					break;

				case "Issues":
					Response.Redirect("WFIssues.aspx");
					break;
			}
		} // end of Company_ItemCommand

		private void LinkManageCompanies_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFCompanies.aspx");
		} // end of LinkManageCompanies_Click
	} // end of class WFMain
} // end of namespace ITA
