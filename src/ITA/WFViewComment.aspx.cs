/*
 * Displays one issue comment taken entirely from session state, with a link on to
 * WFIssueDetail.aspx. Page_Load first checks that the session is still live and redirects to
 * WFSessEnd.aspx if it is not. It then localizes the static labels and copies the comment, issue
 * title, comment date and company name into controls. These two steps sit in separate try blocks,
 * so a failure in one does not stop the other. If both fail, the second message overwrites the
 * first in LabelErrorText.
 */
using System;
using ExchangeSDK.Application.ITA;
using System.Resources;

namespace ITA
{
	public class WFViewComment : System.Web.UI.Page
	{
	  #region Controls: Declaration
	  protected System.Web.UI.WebControls.Label LabelIssueTitle;
	  protected System.Web.UI.WebControls.Label LabelCommentDate;
	  protected System.Web.UI.WebControls.Label LabelComment;
	  protected System.Web.UI.WebControls.Label LabelIssueTitleStatic;
	  protected System.Web.UI.WebControls.Label LabelCommentDateStatic;
	  protected System.Web.UI.WebControls.Label LabelCommentStatic;
	  protected System.Web.UI.WebControls.Label LabelPageName;
	  protected System.Web.UI.WebControls.LinkButton LinkGotoIssueDetail;
	  protected System.Web.UI.WebControls.Label LabelTitle;
	  protected System.Web.UI.WebControls.TextBox TextSubTitle;

	  protected System.Web.UI.WebControls.Label LabelErrorText;

	  #endregion

	  #region Eventhandling: Assiciate ctrlevent_Eventhandler(Init/Load) with the current page
	  public WFViewComment()
	  {
		Page.Init += new System.EventHandler(Page_Init);
	  }  
	  #endregion


	  #region Page_Load
	  private void Page_Load(object sender, System.EventArgs e)
	  { 
		LabelErrorText.Text = "";

		try
		{
		  // The result is discarded; this line exists only as a test. The session indexer returns
		  // null for a missing key, so ToString throws and control goes to the redirect. Any
		  // stored value, even an empty string, passes.
		  Session[Common.SessionActive].ToString();
		}
		catch
		{
		  Response.Redirect("WFSessEnd.aspx");
		  // Stops Page_Load so that no controls are filled when the session check has failed.
		  return;
		}

		try
		{
		  PageLocalization();
		}
		catch (System.Exception err)
		{
		  LabelErrorText.Text = err.Message;
		}

		try
		{		  
		  // Encoded because Label.Text renders as raw markup; a stored "<b>" appears as literal
		  // text. If any key is missing, ToString throws, the later assignments are skipped, and
		  // the earlier ones keep their values.
		  LabelComment.Text = Server.HtmlEncode(Session[Common.SessionIssueComment].ToString());
		  LabelIssueTitle.Text = Server.HtmlEncode(Session[Common.SessionIssueTitle].ToString());
		  LabelCommentDate.Text = Server.HtmlEncode(Session[Common.SessionIssueCommentDate].ToString());
		  // Assigned without encoding; a TextBox encodes its own value when it renders.
		  TextSubTitle.Text = Session[Common.SessionCompanyName].ToString();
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
		this.LinkGotoIssueDetail.Click += new System.EventHandler(LinkGoto_Click);
		this.Load += new System.EventHandler(Page_Load);

	  }
	  #endregion

	  private void PageLocalization()
	  {
		try
		{
		  ResourceManager lResourceManager = new ResourceManager("ITA.Application", typeof(WFViewComment).Module.Assembly); 

		  LabelPageName.Text = lResourceManager.GetString("ViewComment_PageName");
		  LabelTitle.Text = lResourceManager.GetString("All_Title");
		  LabelIssueTitleStatic.Text = lResourceManager.GetString("ViewComment_Static_IssueTitle");
		  LabelCommentDateStatic.Text = lResourceManager.GetString("ViewComment_Static_CommentDate");
		  LabelCommentStatic.Text = lResourceManager.GetString("ViewComment_Static_Comment");
		  LinkGotoIssueDetail.Text = lResourceManager.GetString("ViewComment_Link_IssueDetail");

		}
		catch(Exception ex)
		{
		  throw ex;
		}
	  }



	  private void LinkGoto_Click(object sender, System.EventArgs e)
	  {		
		// No query string is added, so the target page gets nothing from this link beyond the
		// shared session.
		Response.Redirect("WFIssueDetail.aspx");
	  }

	}
}
