/*
 * Shows the page a user reaches once their session is over, with a link back to default.aspx. On
 * load it fills the title, subtitle, info text and link caption from the "ITA.Application"
 * resources. Any failure there is written into LabelErrorText instead of surfacing as a server
 * error.
 */
using System;
using ExchangeSDK.Application.ITA;
using System.Resources;

namespace ITA
{
	public class WFSessEnd : System.Web.UI.Page
	{
	  #region Controls: Declaration
	  protected System.Web.UI.WebControls.LinkButton LinkHomePage;
	  protected System.Web.UI.WebControls.Label LabelSubTitle;
	  protected System.Web.UI.WebControls.Label LabelInfoText;

	  protected System.Web.UI.WebControls.Label LabelErrorText;
	  protected System.Web.UI.WebControls.Label LabelTitle;
      
	  #endregion

	  #region Eventhandling: Assiciate ctrlevent_Eventhandler(Init/Load) with the current page
	  public WFSessEnd()
	  {
		// Init runs before Load, so hooking it here lets InitializeComponent attach Page_Load and
		// the link's Click handler in time for the current request.
		Page.Init += new System.EventHandler(Page_Init);
	  }  
	  #endregion


	  #region Page_Load
	  private void Page_Load(object sender, System.EventArgs e)
	  { 
		// Cleared first because a Label keeps its Text in view state across postbacks, so an old
		// error would otherwise still be shown.
		LabelErrorText.Text = "";

		try
		{
		  PageLocalization();
		}
		catch (System.Exception err)
		{
		  LabelErrorText.Text = err.Message;
		}
	  }
	  #endregion

        
	  #region Eventhandling
	  private void Page_Init(object sender, System.EventArgs e)
	  {
		// CODEGEN: This call is required by the ASP.NET Web Form Designer.
		InitializeComponent();
	  }


	  private void InitializeComponent()
	  {    
		this.LinkHomePage.Click += new System.EventHandler(LinkHomePage_Click);
		this.Load += new System.EventHandler(Page_Load);

	  }
	  #endregion

	  private void PageLocalization()
	  {
		try
		{
		  // Resources are read from the assembly that holds this page.
		  // GetString returns null for a missing key, which leaves that label empty.
		  ResourceManager lResourceManager = new ResourceManager("ITA.Application", typeof(WFSessEnd).Module.Assembly); 
          
		  LabelSubTitle.Text = lResourceManager.GetString("SessEnd_SubTitle");
		  LinkHomePage.Text = lResourceManager.GetString("SessEnd_Link_HomePage");
		  LabelInfoText.Text = lResourceManager.GetString("SessEnd_EndMessage");

		  LabelTitle.Text = lResourceManager.GetString("All_Title");
		}
		catch(Exception ex)
		{
		  // Rethrown to Page_Load, whose catch puts the message into LabelErrorText.
		  throw ex;
		}
	  }

	  private void LinkHomePage_Click(object sender, System.EventArgs e)
	  {		
		// Redirect ends the current response, so nothing after it runs for this request.
		Response.Redirect("default.aspx");
	  }

	}
}
