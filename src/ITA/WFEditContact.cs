/*
 * Edits the contact whose URI is held in session. The constructor makes Init wire the handlers.
 * Each Page_Load checks the session, then fills labels and the localized error-message fields, and
 * on the first request fills the text boxes from the stored contact. On postback the save handler
 * runs after Load, so those message fields are already set. It checks both names, copies every
 * text box into a new Contact and sends it with ModifyContact. A nonzero result code is turned
 * into a message on the page; zero sends the user back to the contact list.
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
	using System.Reflection;
	using System.Text;
	using ExchangeSDK;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Summary description for WFEditContact.
	/// </summary>
	public class WFEditContact : System.Web.UI.Page
	{
		/// <summary>
		/// Message fields are set by PageLocalization on every request and read by
		/// SaveChange_Click, so they are only valid after Page_Load has localized the page.
		/// </summary>
		protected string Loc_ErrorMsg_UnknownError;
		protected string Loc_ErrorMsg_NameHasSpace;
		protected string Loc_ErrorMsg_NameZeroLength;
		protected string Loc_ErrorMsg_MissingCredentials;
		protected string Loc_Error_IsASpecialCharacter;


		protected System.Web.UI.WebControls.Label LabelErrorText;		
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelPageName;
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
		protected System.Web.UI.WebControls.TextBox TextSubTitle;
		protected System.Web.UI.WebControls.LinkButton LinkCancel;

		public WFEditContact()
		{
			// Hooking Init here makes InitializeComponent run before Load, so Page_Load and the
			// click handlers are attached in time to fire on this request.
			this.Init += new System.EventHandler(Page_Init);
		}

		private void InitializeComponent()
		{    
			this.LinkSaveChanges.Click += new System.EventHandler(SaveChange_Click);
			this.LinkCancel.Click += new System.EventHandler(LinkCancel_Click);

			this.Load += new System.EventHandler(this.Page_Load);

		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text="";

			//Verify that the current user has a valid login session
			try
			{
				// The value is not kept; a missing entry is null, so ToString throws and the catch
				// sends the user to the session-end page. A missing company name for the subtitle
				// takes the same path.
				Session[Common.SessionActive].ToString();
				TextSubTitle.Text = Session[Common.SessionCompanyName].ToString();
			}
			catch 
			{
				Response.Redirect("WFSessEnd.aspx");
				return;
			}

			//Setup the UI to the correct culture
			try
			{
				PageLocalization();
			}
			catch (System.Exception err) 
			{
				LabelErrorText.Text = err.Message;
				// Stops here so contact fields are not loaded onto a page whose labels failed to
				// localize.
				return;
			}

			//Only do the time consuming task of loading the page if this is not a postback
			if (!Page.IsPostBack)
			{
				// Runs only on the first request; on postback the text boxes keep the user's
				// posted edits, which the save handler then reads, instead of being overwritten
				// with the stored values.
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

		private void Page_Init(object sender, System.EventArgs e)
		{
			// Required by the ASP.NET Web Form Designer.
			InitializeComponent();
		}

		private void PageLocalization()
		{
			try 
			{
				// Initialize ResourceManager which should pick up from the satellite DLLs.
				ResourceManager locRM = new ResourceManager("ITA.Application", typeof(WFEditContact).Module.Assembly);

				LabelPageName.Text=  locRM.GetString("EditContact_PageName");
				LinkSaveChanges.Text= locRM.GetString("EditContact_Link_SaveChanges");
				LabelTitle.Text = locRM.GetString("All_Title");
				LinkCancel.Text = locRM.GetString("All_Link_Cancel") ;
				LabelBusinessAddress.Text = locRM.GetString("Contacts_BusinessAddress");
				LabelContactInfo.Text = locRM.GetString("Contacts_ContactInfo");			
				StaticFirstName.Text = locRM.GetString("Contacts_Static_FirstName");
				StaticLastName.Text = locRM.GetString("Contacts_Static_LastName");
				StaticBusinessFax.Text= locRM.GetString("Contacts_Static_BusinessFax");
				StaticJobTitle.Text = locRM.GetString("Contacts_Static_JobTitle");
				StaticBusinessPhone.Text = locRM.GetString("Contacts_Static_BusinessPhone");
				StaticState.Text = locRM.GetString("Contacts_Static_State");
				StaticCity.Text= locRM.GetString("Contacts_Static_City");
				StaticWebAddress.Text = locRM.GetString("Contacts_Static_WebPage");
				StaticStreet.Text = locRM.GetString("Contacts_Static_Street");
				StaticCountry.Text = locRM.GetString("Contacts_Static_Country");
				StaticCode.Text = locRM.GetString("Contacts_Static_Code");
				StaticMobilePhone.Text = locRM.GetString("Contacts_Static_MobilePhone");
				StaticEmail.Text = locRM.GetString("Contacts_Static_Email");

				Loc_ErrorMsg_NameHasSpace = locRM.GetString("Contacts_Error_UnableToCreate_NameFieldSpace");
				Loc_ErrorMsg_NameZeroLength = locRM.GetString("Contacts_Error_UnableToCreate_NameZeroLength");
				Loc_ErrorMsg_MissingCredentials = locRM.GetString("Contacts_Error_UnableToCreate_Credentials");
				Loc_Error_IsASpecialCharacter = locRM.GetString("Contacts_Error_IsASpecialCharacter");
				Loc_ErrorMsg_UnknownError = locRM.GetString("All_Error_UnknownError");
			}
			catch (System.Exception e) 
			{
				// Rethrown so Page_Load puts the message in LabelErrorText and skips loading the
				// contact.
				throw e;
			}
		}

		private void LoadContactFields()
		{
			Contact thisContact = new Contact();
			
			try 
			{
				// A missing session entry makes ToString throw here, which Page_Load shows as an
				// error. A contact that cannot be read has no special case.
				thisContact.GetContact(Session[Common.SessionContactUri].ToString());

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
			catch (Exception err) 
			{	
				// Any failure, including a missing contact, goes back to Page_Load, which shows
				// its message.
				throw err;
			}

		}

		private void LinkCancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFContactIssue.aspx");
		}

		private void SaveChange_Click(object sender, System.EventArgs e)
		{
			string newFirstName = TextFirstName.Text;
			string newLastName = TextLastName.Text;

			// Only empty names are refused here; other name rules are left to ModifyContact's
			// result code. For example, a first name of "Ann" and an empty last name shows the
			// zero-length message and sends nothing.
			if (newFirstName.Length == 0 || newLastName.Length == 0  ) 
			{
				LabelErrorText.Text =  Loc_ErrorMsg_NameZeroLength;
				return;
			}
			else
			{
				// Every text box is copied, so fields the user cleared are sent as empty strings.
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
					// The URI is read from the session entry named "Contact_uri". A result of 0
					// means saved; any other value is explained by the switch below.
					uint retValue = thisContact.ModifyContact(Session["Contact_uri"].ToString());

					if (retValue !=0)
					{
						// Result 3 shows the missing-credentials message, 2 the name-has-space
						// message and 1 the zero-length message. Any other nonzero value, such as
						// 7, shows the unknown-error message. Every nonzero result keeps the user
						// on the page with the posted values intact.
						switch (retValue)
						{
							case(3):
								LabelErrorText.Text =  Loc_ErrorMsg_MissingCredentials;
								break;
							case(2):
								LabelErrorText.Text =  Loc_ErrorMsg_NameHasSpace;
								break;
							case(1):
								LabelErrorText.Text =  Loc_ErrorMsg_NameZeroLength;
								break;
							default:
								LabelErrorText.Text =  Loc_ErrorMsg_UnknownError;
								break;
						}
						return;
					}
					else
					{
						//Send the user back to the contacts page 
						Response.Redirect("WFContactIssue.aspx");
					}
				} 
				catch (System.Exception err) 
				{	
					// Exceptions from ModifyContact or a missing session entry are shown on the
					// page rather than ending the request.
					LabelErrorText.Text = err.Message;
				}
			}
		}

	}
}
