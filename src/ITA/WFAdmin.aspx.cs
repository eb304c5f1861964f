/*
 * Settings page for the store connection. The constructor hooks Page_Init, which attaches the two
 * click handlers and Page_Load; on a postback Load runs before either click handler. Page_Load
 * sends a request without the session marker to WFSessEnd. On first view it fills the labels from
 * the ITA.Application resources and three text boxes from Application state. Saving replaces four
 * appSettings keys and the matching Application entries, then goes home; a failure stays on the
 * page and shows the message.
 */
namespace ITA
{
	using System;
	using System.Configuration;
	using System.Resources;
	using System.Web.Configuration;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Sets the store's base URI and credentials: saving writes them to web.config's appSettings,
	/// where Global.Application_Start reads them, and to Application state, then leads home.
	/// </summary>
	public class WFAdmin : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.Label StaticBaseUri;
		protected System.Web.UI.WebControls.Label StaticUsername;
		protected System.Web.UI.WebControls.Label StaticPassword;
		protected System.Web.UI.WebControls.Label StaticDomain;
		protected System.Web.UI.WebControls.TextBox TextBaseUri;
		protected System.Web.UI.WebControls.TextBox TextUsername;
		protected System.Web.UI.WebControls.TextBox TextPassword;
		protected System.Web.UI.WebControls.TextBox TextDomain;
		protected System.Web.UI.WebControls.LinkButton LinkSaveChanges;
		protected System.Web.UI.WebControls.LinkButton LinkCancel;

		public WFAdmin()
		{
			// The control fields are still null while the page is being constructed, so only
			// Page.Init is hooked here; Page_Init runs once the controls from the markup are
			// assigned.
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			LinkSaveChanges.Click += new System.EventHandler(LinkSaveChanges_Click);
			LinkCancel.Click += new System.EventHandler(LinkCancel_Click);
			Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text = "";
			try
			{
				// Indexing a missing session key gives null, so ToString throws when the session
				// has ended or never started, and the catch sends the user to WFSessEnd.
				Session[Common.SessionActive].ToString();
			}
			catch
			{
				Response.Redirect("WFSessEnd.aspx");
				return;
			}

			// Postbacks keep these texts through view state; refilling the boxes here would
			// overwrite what was typed before the save handler reads it.
			if (!Page.IsPostBack)
			{
				ResourceManager rm = new ResourceManager("ITA.Application", typeof(WFAdmin).Module.Assembly);
				LabelTitle.Text = rm.GetString("All_Title");
				LabelPageName.Text = rm.GetString("Admin_SubTitle");
				StaticBaseUri.Text = rm.GetString("Admin_Static_BaseUri");
				StaticUsername.Text = rm.GetString("Admin_Static_Username");
				StaticPassword.Text = rm.GetString("Admin_Static_Password");
				StaticDomain.Text = rm.GetString("Admin_Static_Domain");
				LinkSaveChanges.Text = rm.GetString("EditCompany_Link_SaveChanges");
				LinkCancel.Text = rm.GetString("All_Link_Cancel");

				TextBaseUri.Text = Convert.ToString(Application[Common.ApplicationBaseUri]);
				TextUsername.Text = Convert.ToString(Application[Common.ApplicationUsername]);
				TextDomain.Text = Convert.ToString(Application[Common.ApplicationDomain]);
			}
		}

		private void LinkSaveChanges_Click(object sender, System.EventArgs e)
		{
			string[] keys = { Common.ApplicationBaseUri, Common.ApplicationUsername, Common.ApplicationPassword, Common.ApplicationDomain };
			// The password box is never filled from Application state, so the saved password is
			// only what was typed on this post.
			string[] values = { TextBaseUri.Text, TextUsername.Text, TextPassword.Text, TextDomain.Text };
			try
			{
				Configuration config = WebConfigurationManager.OpenWebConfiguration("~");
				for (int i = 0; i < keys.Length; i++)
				{
					// Remove then Add leaves each key holding just the new value.
					config.AppSettings.Settings.Remove(keys[i]);
					config.AppSettings.Settings.Add(keys[i], values[i]);
					// Application state changes key by key before Save, so a failing Save leaves
					// Application with the new values while web.config keeps the old ones.
					Application[keys[i]] = values[i];
				}
				config.Save();
			}
			catch (Exception ex)
			{
				LabelErrorText.Text = ex.Message;
				return;
			}
			Response.Redirect("default.aspx");
		}

		private void LinkCancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("default.aspx");
		}
	}
}
