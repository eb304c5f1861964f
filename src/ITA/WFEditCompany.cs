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
	using System.Reflection;
	using System.Text;
	using ExchangeSDK;
	using ExchangeSDK.Application.ITA;
	
	

	/// <summary>
	/// Summary description for WFEditCompany.
	/// </summary>
	public class WFEditCompany : System.Web.UI.Page
	{
		/// <summary>
		/// The resource manager is kept in a field and is filled by PageLocalization on every
		/// request, including postbacks, because field values do not survive between requests.
		/// </summary>
		protected System.Resources.ResourceManager LocRM;
		protected ExchangeSDK.Application.ITA.Utility ITAUtility;

		protected string Loc_ErrorMsg_BlankCompany;
		protected string Loc_ErrorMsg_Validation;
		protected string Loc_Error_IsASpecialCharacter;
		protected string Loc_ErrorMsg_NameToLong;


		protected System.Web.UI.WebControls.LinkButton LinkCancel;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelCompanyName;


		protected string m_CompanyUri;
		protected string m_CompanyContactUri;
		protected System.Web.UI.WebControls.TextBox TextCompanyName;
		protected System.Web.UI.WebControls.LinkButton LinkSaveChanges;
		protected System.Web.UI.WebControls.TextBox TextStreet;
		protected System.Web.UI.WebControls.TextBox TextMobilePhone;
		protected System.Web.UI.WebControls.TextBox TextWebAddress;
		protected System.Web.UI.WebControls.TextBox TextBusinessFax;
		protected System.Web.UI.WebControls.TextBox TextBusinessPhone;
		protected System.Web.UI.WebControls.TextBox TextJobTitle;
		protected System.Web.UI.WebControls.TextBox TextFirstName;
		protected System.Web.UI.WebControls.TextBox TextLastName;
		protected System.Web.UI.WebControls.Label StaticFirstName;
		protected System.Web.UI.WebControls.Label StaticBusinessPhone;
		protected System.Web.UI.WebControls.Label StaticJobTitle;
		protected System.Web.UI.WebControls.Label LabelContactInfo;
		protected System.Web.UI.WebControls.Label StaticStreet;
		protected System.Web.UI.WebControls.Label StaticWebAddress;
		protected System.Web.UI.WebControls.Label StaticEmail;
		protected System.Web.UI.WebControls.Label StaticMobilePhone;
		protected System.Web.UI.WebControls.Label StaticBusinessFax;
		protected System.Web.UI.WebControls.Label StaticLastName;
		protected System.Web.UI.WebControls.Label LabelBusinessAddress;
		protected System.Web.UI.WebControls.Label StaticCity;
		protected System.Web.UI.WebControls.Label StaticCountry;
		protected System.Web.UI.WebControls.Label StaticState;
		protected System.Web.UI.WebControls.Label StaticCode;
		protected System.Web.UI.WebControls.TextBox TextCity;
		protected System.Web.UI.WebControls.TextBox TextState;
		protected System.Web.UI.WebControls.TextBox TextCountry;
		protected System.Web.UI.WebControls.TextBox TextCode;
		protected System.Web.UI.WebControls.TextBox TextEmail;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.Label LabelTitle;


		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text="";

			//Verify that the current user has a valid login session
			try
			{
				// A missing session entry is null, so ToString throws and the catch sends the user
				// to the session-end page. The value is not kept; reading it is the check itself.
				Session[Common.SessionActive].ToString();
				m_CompanyUri = Session[Common.SessionCompanyUri].ToString();
				// The item name is appended to the folder held in session, so this is the URI of
				// the contact item inside the company folder, not of the folder.
				m_CompanyContactUri = Session[Common.SessionCompanyContactUri].ToString() + Common.CompanyContactItemName;
			}
			catch 
			{
				// Response.Redirect(string) ends the response, so the return is not reached in
				// practice; it only keeps the rest of Page_Load from running if it were.
				Response.Redirect("WFSessEnd.aspx");
				return;
			}

			//Setup the UI to the correct culture
			try
			{
				// A localization failure is shown but does not stop the load, so the form can
				// still render with untranslated captions.
				PageLocalization();
			}
			catch (System.Exception err) 
			{
				LabelErrorText.Text = err.Message;
			}

			//Only do the time consuming task of loading the page if this is not a postback
			if (!Page.IsPostBack)
			{
				// Fields are filled only on the first request; on postback the view state keeps
				// what the user typed, and reloading here would overwrite the edits.
				TextCompanyName.Text = Session[Common.SessionCompanyName].ToString();
				try 
				{
					LoadContactFields();
				}
				catch (System.Exception err) 
				{
					LabelErrorText.Text = err.Message;
				}
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.LinkSaveChanges.Click += new System.EventHandler(this.LinkSaveChanges_Click);
			this.LinkCancel.Click += new System.EventHandler(this.LinkCancel_Click);

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void PageLocalization()
		{
			try 
			{
				// Initialize ResourceManager which should pick up from the satellite DLLs.
				LocRM = new ResourceManager("ITA.Application", typeof(WFEditCompany).Module.Assembly);

				LabelPageName.Text=  LocRM.GetString("EditCompany_PageName");
				LinkSaveChanges.Text= LocRM.GetString("EditCompany_Link_SaveChanges");
				LabelCompanyName.Text= LocRM.GetString("EditCompany_Label_CompanyName");

				Loc_ErrorMsg_BlankCompany= LocRM.GetString("AddCompany_Error_BlankCompany");
				Loc_ErrorMsg_Validation = LocRM.GetString("AddCompany_Error_Validation");

				Loc_Error_IsASpecialCharacter=LocRM.GetString("Companies_Error_IsASpecialCharacter");
				Loc_ErrorMsg_NameToLong = LocRM.GetString("Companies_Error_NameToLong");

				LinkCancel.Text = LocRM.GetString("All_Link_Cancel") ;
				LabelTitle.Text = LocRM.GetString("All_Title");
				LabelBusinessAddress.Text = LocRM.GetString("Contacts_BusinessAddress");
				LabelContactInfo.Text = LocRM.GetString("Contacts_ContactInfo");			
				StaticFirstName.Text = LocRM.GetString("Contacts_Static_FirstName");
				StaticLastName.Text = LocRM.GetString("Contacts_Static_LastName");
				StaticBusinessFax.Text= LocRM.GetString("Contacts_Static_BusinessFax");
				StaticJobTitle.Text = LocRM.GetString("Contacts_Static_JobTitle");
				StaticBusinessPhone.Text = LocRM.GetString("Contacts_Static_BusinessPhone");
				StaticState.Text = LocRM.GetString("Contacts_Static_State");
				StaticCity.Text= LocRM.GetString("Contacts_Static_City");
				StaticWebAddress.Text = LocRM.GetString("Contacts_Static_WebPage");
				StaticStreet.Text = LocRM.GetString("Contacts_Static_Street");
				StaticCountry.Text = LocRM.GetString("Contacts_Static_Country");
				StaticCode.Text = LocRM.GetString("Contacts_Static_Code");
				StaticMobilePhone.Text = LocRM.GetString("Contacts_Static_MobilePhone");
				StaticEmail.Text = LocRM.GetString("Contacts_Static_Email");


			}
			catch (System.Exception e) 
			{
				throw e;
			}
		}

		/// <summary>
		/// Copies the company contact item into the form. A "(404) Not Found" in the exception
		/// message means the company has no contact item yet, and the fields stay blank. Any other
		/// error is rethrown to Page_Load.
		/// </summary>
		private void LoadContactFields()
		{
			Contact thisContact = new Contact();
			
			// Try to get the contact folder
			try 
			{
				thisContact.GetContact(m_CompanyContactUri);

				TextFirstName.Text = thisContact.FirstName;
				TextLastName.Text = thisContact.LastName;
				TextJobTitle.Text = thisContact.Title;
				TextWebAddress.Text = thisContact.Webpage;
				TextEmail.Text = thisContact.Email;
				TextBusinessPhone.Text = thisContact.BusinessPhone;
				TextBusinessFax.Text = thisContact.BusinessFax;
				TextMobilePhone.Text = thisContact.MobilePhone;
				TextStreet.Text = thisContact.Street;
				TextCity.Text = thisContact.City;
				TextState.Text = thisContact.State;
				TextCode.Text = thisContact.Code;
				TextCountry.Text = thisContact.Country;
			}
			catch (Exception e)
			{
				//Handle not finding a company contact by ignoring the error.
				if (e.Message.IndexOf("(404) Not Found") <= -1)
				{
					throw e;
				}
			}
		}


		private void LinkSaveChanges_Click(object sender, System.EventArgs e)
		{
			string newCompanyName = TextCompanyName.Text;
			// Names longer than 127 characters are refused before the blank check and before any
			// server call.
			if (newCompanyName.Length > 127)
			{
				LabelErrorText.Text =  Loc_ErrorMsg_NameToLong;
				return;
			}
			
			if (newCompanyName.Length == 0)
			{
				LabelErrorText.Text =  Loc_ErrorMsg_BlankCompany;
				return;
			}

			//Find Chars that are not in the CharToIgnore List
			string CharToIgnore=""; 
			string BadCharFound;
			// The ignore list is empty, so every character the helper treats as special is
			// rejected. It is HTML-encoded before display because it comes from user input.
			if (ExchangeSDK.Application.ITA.Common.ParseForSpecialChars(newCompanyName, CharToIgnore,out BadCharFound)) 
			{
				LabelErrorText.Text =  HttpUtility.HtmlEncode(BadCharFound) + " " + Loc_Error_IsASpecialCharacter;
				return;
			}

			//Rename the folder
			string newCompanyURL = "http://";
			string[] aTempURL = m_CompanyUri.Split(new char[] {'/'});
			for (int i=2; i<aTempURL.Length-2; i++)
			{
				newCompanyURL = newCompanyURL + aTempURL[i] + "/";
			}
			newCompanyURL+=newCompanyName;

			try
			{
				// The rename is attempted only when the URL built above differs from the stored
				// one.
				if ( m_CompanyUri != newCompanyURL)
				{
					ExchangeSDK.Application.ITA.Utility.RenameFolder(m_CompanyUri, newCompanyURL);
					m_CompanyContactUri = newCompanyURL + "/" + Common.CompanyContactItemName;
					// A later save from this page starts from the renamed folder.
					Session[Common.SessionCompanyUri] = Session[Common.SessionCompanyContactUri] = newCompanyURL + "/";
					Session[Common.SessionCompanyName] = newCompanyName;
				}
			} 
			catch (System.Exception err)
			{
				//Don't throw yet, there are cases when the folder is already correct: an unchanged
				//name is moved onto itself. A failed rename to another name is shown.
				if (newCompanyName != Session[Common.SessionCompanyName].ToString())
				{
					LabelErrorText.Text = err.Message;
					return;
				}
			}

			//Save the contact changes
			try
			{
				// The redirect runs only if SaveContactChange did not throw. Any other exception
				// is shown on this page.
				SaveContactChange();
				Response.Redirect("WFCompanies.aspx");
			}
			catch (System.Exception err) 
			{
				LabelErrorText.Text = err.Message;
			}       
		}

		/// <summary>
		/// Writes every form field to the company contact item, including empty ones, so clearing a
		/// box clears that property on the server.
		/// </summary>
		private void SaveContactChange()
		{
			Contact thisContact = new Contact();

			thisContact.FirstName = TextFirstName.Text;
			thisContact.LastName = TextLastName.Text;
			thisContact.Title = TextJobTitle.Text;
			thisContact.Webpage = TextWebAddress.Text;
			thisContact.Email = TextEmail.Text;
			thisContact.BusinessPhone = TextBusinessPhone.Text;
			thisContact.BusinessFax = TextBusinessFax.Text;
			thisContact.MobilePhone = TextMobilePhone.Text;
			thisContact.City = TextCity.Text;
			thisContact.State = TextState.Text;
			thisContact.Code = TextCode.Text;
			thisContact.Country = TextCountry.Text;
			thisContact.Street= TextStreet.Text;

			try 
			{
				// A nonzero result means the server did not accept the changes. It is thrown, so the
				// caller shows the message and does not redirect.
				uint retValue = thisContact.ModifyContact(m_CompanyContactUri);
				if (retValue !=0)
				{
					throw new Exception(Loc_ErrorMsg_Validation);
				}
			} 
			catch (Exception err1) 
			{	
				throw err1 ;
			}
		}
		private void LinkCancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFCompanies.aspx");
		}

	}
}
