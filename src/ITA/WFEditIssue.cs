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
	using ExchangeSDK;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Summary description for WFEditIssue.
	/// </summary>
	public class WFEditIssue : System.Web.UI.Page
	{
		/// <summary>
		/// Evaluate decides from the incoming contact name. The other two values set the contact UI
		/// to assigned or unassigned no matter what that name is.
		/// </summary>
		protected enum UnassignedMode
			{
			Evaluate,    // use this mode to determine from string contents. 
			ForceAssigned, 
			ForceUnassigned
			};

		protected string Loc_Error_ZeroLength;
		protected string Loc_ErrorMsg_SCIssueTitle;
		protected string Loc_ErrorMsg_NameNotExist;
		protected string Loc_ErrorMsg_NoContacts;
		/// <summary>
		/// Holds the localized display name of the unassigned contact. It is both shown and
		/// compared against contact names, so it must be loaded before IsUnassignedAndSetUI runs.
		/// </summary>
		protected string Loc_NameOfUnassignedContact;

		protected System.Web.UI.WebControls.TextBox TextIssueTitle;
		protected System.Web.UI.WebControls.RadioButton RadioButtonStatus1;
		protected System.Web.UI.WebControls.RadioButton RadioButtonStatus2;
		protected System.Web.UI.WebControls.RadioButton RadioButtonStatus3;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.DropDownList DropDownListContacts;

		protected string m_status;
		protected string m_ContactNameIncoming;

		protected System.Web.UI.WebControls.Label LabelStatusStatic;
		protected System.Web.UI.WebControls.Label LabelIssueTitleStatic;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.LinkButton LinkSaveChanges;
		protected System.Web.UI.WebControls.LinkButton LinkCancel;
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelContactNameStatic;
		protected System.Web.UI.WebControls.Label LabelFieldNotRequiredStatic;
		protected System.Web.UI.WebControls.CheckBox CheckboxUnassigned;
		protected System.Web.UI.WebControls.TextBox TextReferenceID;
		protected System.Web.UI.WebControls.Label LabelContactName2Static;
		protected System.Web.UI.WebControls.Label LabelContactName;
		protected System.Web.UI.WebControls.TextBox TextSubTitle;
		protected System.Web.UI.WebControls.Label LabelReferenceIDStatic;


		public WFEditIssue()
		{
			this.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text="";

			//Verify that the current user has a valid login session
			try
			{
				Session[Common.SessionActive].ToString();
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
				return;
			}

			// Get any contact name if not already set.
			try
			{
				// A missing contact name becomes empty, which Evaluate treats as unassigned.
				m_ContactNameIncoming = Session[Common.SessionContactName].ToString();
			}
			catch
			{
				m_ContactNameIncoming = "";
			}

			try
			{
				// This overwrites the subtitle set in PageLocalization, so it must run after it.
				TextSubTitle.Text = Session[Common.SessionCompanyName].ToString();

				//Only initilize the form if it is the first time
				if (!Page.IsPostBack)
				{
					TextIssueTitle.Text = Session[Common.SessionIssueTitle].ToString();

					TextReferenceID.Text = Session[Common.SessionIssueReferenceID].ToString();

					// The issue status is one of "Active", "Closed" or "Resolved"
					m_status = Session[Common.SessionIssueStatus].ToString();

					// Show or hide the contact dropdown if Unassigned is selected.
					if (!IsUnassignedAndSetUI(UnassignedMode.Evaluate))
					{
						PopulateContactDropDown();
					}

					switch (m_status)
					{
						case "Active":
							RadioButtonStatus1.Checked = true;
							break;
						case "Closed":
							RadioButtonStatus2.Checked = true;
							break;
						case "Resolved":    
							RadioButtonStatus3.Checked = true;
							break;
						// A status other than the three known values leaves every radio button
						// unchecked. On a later postback m_status then stays null.
						default:
							break;
					}
				}
				else
				{
					if (RadioButtonStatus1.Checked)
					{
						m_status ="Active";
					}
					if (RadioButtonStatus2.Checked)
					{
						m_status ="Closed";
					}
					if (RadioButtonStatus3.Checked)
					{
						m_status ="Resolved";
					}

				}
			}
			catch (System.Exception err) 
			{
				LabelErrorText.Text = err.Message;
			}
		}

		// If mode==0 look at contact name. Should be used on load. If the name exists and is not "Unassigned",
		// the drop down will be visible. If the name is "Unassigned" or does not exist, the checkbox will 
		// be checked. If supplied the mode will override the check. This function returns true if the "Unassigned"
		// checkbox is determined to be checked. 
		// if assigned = false then UI will be customed for unassigned.
		private bool IsUnassignedAndSetUI(UnassignedMode mode)
		{
			// The method returns the opposite of assigned, true when the UI has been set for
			// unassigned.
			bool assigned = false;

			switch (mode)
			{    
				case UnassignedMode.ForceAssigned:    
					assigned = true;
					break;
				case UnassignedMode.ForceUnassigned:
					assigned = false;
					break;

				case UnassignedMode.Evaluate: 
					// The comparison uses the localized unassigned name, so the result depends on
					// the current culture's resource string.
					if (m_ContactNameIncoming.Length>0 && m_ContactNameIncoming!=Loc_NameOfUnassignedContact)
					{
						assigned = true;
					}
					else
					{
						assigned = false;
					}
					break;
				default: break;
			} // end switch(mode)

			if (assigned)
			{
				CheckboxUnassigned.Checked = false;
				LabelContactNameStatic.Visible = false;            // Don't show read-only "Unassigned"
				LabelContactName.Visible=false;

				//Show the DropDown list so the issue can be given to someone
				LabelContactName2Static.Visible = true;
				DropDownListContacts.Visible = true;

				return false;
			}
			else
			{
				CheckboxUnassigned.Checked = true;  // Check the box...
				LabelContactName2Static.Visible = false;
				DropDownListContacts.Visible= false;          // Hide "current/orig" contact name.
				LabelContactNameStatic.Visible = true;            // Show read-only "Unassigned"
				LabelContactName.Text = Loc_NameOfUnassignedContact;
				LabelContactName.Visible=true;
				return true;
			}
		}

		#region Web Form Designer generated code
		private void Page_Init(object sender, System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
		}

		private void PageLocalization()
		{
			try 
			{
				// Initialize ResourceManager which should pick up from the satellite DLLs.
				ResourceManager locRM = new ResourceManager("ITA.Application", typeof(WFEditIssue).Module.Assembly);
				LabelPageName.Text=  locRM.GetString("EditIssue_PageName");

				LabelTitle.Text = locRM.GetString("All_Title");
				TextSubTitle.Text = locRM.GetString("Admin_SubTitle");
				LinkCancel.Text = locRM.GetString("All_Link_Cancel") ;

				RadioButtonStatus1.Text = locRM.GetString("EditIssue_RadioButton1");
				RadioButtonStatus2.Text = locRM.GetString("EditIssue_RadioButton2");
				RadioButtonStatus3.Text = locRM.GetString("EditIssue_RadioButton3");
				LabelStatusStatic.Text = locRM.GetString("EditIssue_Label_Status");
				LabelIssueTitleStatic.Text = locRM.GetString("EditIssue_Label_IssueTitle");
				LabelContactNameStatic.Text = locRM.GetString("EditIssue_Label_ContactName");
				LabelReferenceIDStatic.Text = locRM.GetString("EditIssue_Label_ReferenceID");
				LabelFieldNotRequiredStatic.Text = locRM.GetString("EditIssue_Label_FieldNotRequired");

				LinkSaveChanges.Text= locRM.GetString("EditIssue_Link_SaveChanges");

				CheckboxUnassigned.Text= locRM.GetString("EditIssue_CBOX_Unassigned");

				Loc_Error_ZeroLength = locRM.GetString("EditIssue_Error_ZeroLength");
				Loc_ErrorMsg_SCIssueTitle = locRM.GetString("EditIssue_Error_SCIssueTitle");
				Loc_ErrorMsg_NameNotExist = locRM.GetString("EditIssue_Error_NameNotExist");
				Loc_ErrorMsg_NoContacts = locRM.GetString("EditIssue_Error_NoContacts");   
				Loc_NameOfUnassignedContact = locRM.GetString("NameOfUnassignedContact");   
			}

			catch (System.Exception e) 
			{
				throw e;
			}
		}

		private void PopulateContactDropDown()
		{
			Contact thisContact = new Contact();

			try 
			{
				DataView dv = thisContact.ContactsSmallDataView(Session[Common.SessionContactsBaseUri].ToString());
				int SelectedIndex;
				thisContact.FindContactInDataview(dv, m_ContactNameIncoming, out SelectedIndex);
				// -1 means the incoming name is not in the list. If the list is also empty, the
				// no-contacts message below replaces the not-found message.
				if (SelectedIndex == -1)
				{
					LabelErrorText.Text = Loc_ErrorMsg_NameNotExist;
				}
				if (dv.Count == 0)
				{
					LabelErrorText.Text = Loc_ErrorMsg_NoContacts;
				}
				DropDownListContacts.DataSource = dv;
				if (SelectedIndex >-1)
				{
					DropDownListContacts.SelectedIndex = SelectedIndex;
				}
				else
				{
					// A name that is not found switches the UI to unassigned, but the dropdown is
					// still bound below.
					IsUnassignedAndSetUI(UnassignedMode.ForceUnassigned);
				}
				DropDownListContacts.DataBind();
			}
			catch (System.Exception err) 
			{
				LabelErrorText.Text = err.Message;
			}
		}

		private void InitializeComponent()
		{    
			this.LinkSaveChanges.Click += new System.EventHandler(LinkSaveChanges_click);
			this.LinkCancel.Click += new System.EventHandler(Cancel_Click);
			this.CheckboxUnassigned.CheckedChanged += new System.EventHandler(CheckboxUnassigned_CheckedChanged);

			this.Load += new System.EventHandler(Page_Load);

		}
		#endregion

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFIssueDetail.aspx");
		}

		/// <summary>
		/// Runs when the checkbox changes on postback. Unchecking reloads the contact list and
		/// preselects the original contact if it is found.
		/// </summary>
		private void CheckboxUIUpdate()
		{
			Contact thisContact = new Contact();

			if (CheckboxUnassigned.Checked)  
			{
				IsUnassignedAndSetUI(UnassignedMode.ForceUnassigned);
			}
			else
			{
				try 
				{
					DataView dv = thisContact.ContactsSmallDataView(Session[Common.SessionContactsBaseUri].ToString());

					//	Search for Original Contact in List
					int SelectedIndex;
					thisContact.FindContactInDataview(dv, m_ContactNameIncoming, out SelectedIndex);

					// With no contacts, the issue cannot be assigned, so the checkbox is forced
					// back to unassigned.
					if (dv.Count == 0)
					{
						LabelErrorText.Text = Loc_ErrorMsg_NoContacts;
						IsUnassignedAndSetUI(UnassignedMode.ForceUnassigned);
					}
					else
					{
						IsUnassignedAndSetUI(UnassignedMode.ForceAssigned);
						DropDownListContacts.DataSource = dv;
						if (SelectedIndex >-1)
						{
							DropDownListContacts.SelectedIndex = SelectedIndex;
						}
						DropDownListContacts.DataBind();
					}
				}
				catch (System.Exception err) 
				{
					LabelErrorText.Text = err.Message;
				}
			}

		}
		private void ModifyIssue()
		{
			//Check if Title is empty string, otherwise do nothing
			string IssueTitle = TextIssueTitle.Text;
			if (IssueTitle.Length == 0) 
			{
				LabelErrorText.Text =  Loc_Error_ZeroLength;
				return;
			}

			//Make sure you got the correct session variables.
			string currentIssueUri = Session[Common.SessionIssueUri].ToString();	
			string contactName= "";

			Issues thisIssue = new Issues();
			thisIssue.Title = IssueTitle;
			thisIssue.Status = m_status;
			thisIssue.ReferenceID = TextReferenceID.Text;

			// An empty dropdown is treated like a checked box, so SelectedItem is never read when
			// there are no items.
			if (DropDownListContacts.Items.Count == 0 || CheckboxUnassigned.Checked ) 
			{
				thisIssue.AssociatedContact = Loc_NameOfUnassignedContact;
			}
			else 
			{
				//Get the ContactName and run things through the Contact Object because they run thier own set of
				//error detection and handling.
				contactName = DropDownListContacts.SelectedItem.Text;
				thisIssue.AssociatedContact = contactName;
			}

			try 
			{
				thisIssue.ModifyIssue(currentIssueUri);

				// Update session (even though user will be send to IssueDetail, which
				// pulls from propfind anyway...just to be 'nice'.
				Session[Common.SessionIssueStatus] = m_status;
				Session[Common.SessionIssueTitle] = IssueTitle;
				// When unassigned, contactName stays empty, so the session holds "" rather than
				// the localized unassigned name. On the next Evaluate, both count as unassigned.
				Session[Common.SessionContactName] = contactName;
				if (TextReferenceID.Text.Length == 0)
				{
					Session[Common.SessionIssueReferenceID] = "";
				}
				else
				{
					Session[Common.SessionIssueReferenceID] = TextReferenceID.Text;
				}
				
			} 
			catch (System.Exception err1) 
			{
				LabelErrorText.Text = err1.Message;
				return;
			}
			// This is reached only when ModifyIssue succeeded; on failure the catch has already
			// returned with the message shown.
			Response.Redirect("WFIssueDetail.aspx");
		}

		private void LinkSaveChanges_click(object sender, System.EventArgs e)
		{
			ModifyIssue();
		}

		private void CheckboxUnassigned_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckboxUIUpdate();
		}
	}
}
