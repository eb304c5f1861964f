/*
 * Shows a confirmation page for deleting the contact whose URI is held in session state, and
 * deletes it when the user confirms. The constructor hooks Page_Init, which attaches the Load and
 * link-click handlers. Page_Load first checks the session, sending the user to the session-end
 * page if entries are missing. It then fills the labels with localized text. The delete handler
 * removes the contact and returns to the contact list, or shows the error on this page. Cancel
 * returns to the list without deleting.
 */
namespace ITA
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Resources;
    using ExchangeSDK.Application.ITA;

    public class WFDeleteContact : System.Web.UI.Page
    {
        #region controls declarations
        protected System.Resources.ResourceManager LocRM;

        protected string Loc_Text_DeleteWarning;

        protected System.Web.UI.WebControls.Label LabelDeleteWarning;
        protected System.Web.UI.WebControls.Label LabelPageName;
        protected System.Web.UI.WebControls.Label LabelTitle;
        protected System.Web.UI.WebControls.Label LabelErrorText;
        protected System.Web.UI.WebControls.LinkButton LinkDeleteContact;
        protected System.Web.UI.WebControls.LinkButton LinkCancel;
        protected System.Web.UI.WebControls.TextBox TextSubTitle;
        #endregion

        public WFDeleteContact()
        {
            // Subscribing here runs Page_Init during the Init stage, so InitializeComponent
            // attaches the Load and click handlers before Load fires.
            Page.Init += new System.EventHandler(Page_Init);
        }

        #region WebForm Code
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            LabelErrorText.Text = "";

            try
            {
                // The value is discarded; ToString throws on a missing entry, which sends control
                // to the session-end redirect below.
                Session[Common.SessionActive].ToString();
                TextSubTitle.Text = Session[Common.SessionCompanyName].ToString();
            }
            catch
            {
                Response.Redirect("WFSessEnd.aspx");
                return;
            }

            try
            {
                PageLocalization();
            }
            catch (Exception exc)
            {
                // On a localization failure the message is shown and the warning label stays
                // unset.
                LabelErrorText.Text = exc.Message;
                return;
            }

            // Initialize all labels and text messages
            LabelDeleteWarning.Text = Loc_Text_DeleteWarning;
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
        }

        #region Web Form Designer generated code
        /// <summary>
        /// This call is required by the ASP.NET Web Form Designer.
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LinkDeleteContact.Click += new System.EventHandler(this.DeleteContact_Click);
            this.LinkCancel.Click += new System.EventHandler(this.Cancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #endregion

        #region Web Form Events
        private void PageLocalization()
        {
            try
            {
                // GetString returns null for an absent key, which leaves that control's text empty
                // instead of throwing.
                LocRM = new ResourceManager("ITA.Application", typeof(ITA.WFDeleteContact).Module.Assembly);

                LabelPageName.Text = LocRM.GetString("DeleteContact_PageName");
                LinkDeleteContact.Text = LocRM.GetString("DeleteContact_Link_DeleteContact");

                Loc_Text_DeleteWarning = LocRM.GetString("DeleteContact_InfoMsg_DeleteContact");

                LabelTitle.Text = LocRM.GetString("All_Title");
                LinkCancel.Text = LocRM.GetString("All_Link_Cancel");
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        private void DeleteContact_Click(object sender, System.EventArgs e)
        {
            Contact contactObj = new Contact();

            try
            {
                // A missing contact URI throws here and is reported through the error label, the
                // same as a failed delete.
                string contactURI = Session[Common.SessionContactUri].ToString();
                contactObj.DeleteContact(contactURI);
            }
            catch (Exception exc)
            {
                LabelErrorText.Text = exc.Message;
                return;
            }
            // Reached only when DeleteContact returned without an exception.
            Response.Redirect("WFContacts.aspx");
        }

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("WFContacts.aspx");
        }
        #endregion
    }
}
