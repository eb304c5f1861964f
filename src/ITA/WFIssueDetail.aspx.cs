/*
 * Issue detail page. Page_Load takes the issue URI and company name from session on every request.
 * On first view it reads the issue through Issues.GetIssue, shows its four fields, copies them to
 * session and binds CommentGrid to the issue's comment items in date order. A comment's row
 * command searches again and stores that comment's text and date before moving on.
 */
namespace ITA
{
	using System;
	using System.Data;
	using System.Resources;
	using System.Web.UI.WebControls;
	using ExchangeSDK.Application.ITA;

	/// <summary>
	/// Shows the chosen issue's fields and its comments. It hands the fields on to WFEditIssue
	/// through session, and a comment's View command hands its text and date to WFViewComment.
	/// </summary>
	public class WFIssueDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid CommentGrid;
		protected System.Web.UI.WebControls.Label LabelTitle;
		protected System.Web.UI.WebControls.Label LabelPageName;
		protected System.Web.UI.WebControls.Label LabelErrorText;
		protected System.Web.UI.WebControls.Label LabelIssueTitle;
		protected System.Web.UI.WebControls.Label LabelStatus;
		protected System.Web.UI.WebControls.Label LabelReferenceID;
		protected System.Web.UI.WebControls.Label LabelContactName;
		protected System.Web.UI.WebControls.Label LabelIssueTitleStatic;
		protected System.Web.UI.WebControls.Label LabelStatusStatic;
		protected System.Web.UI.WebControls.Label LabelReferenceIDStatic;
		protected System.Web.UI.WebControls.Label LabelContactNameStatic;
		protected System.Web.UI.WebControls.TextBox TextSubTitle;
		protected System.Web.UI.WebControls.LinkButton LinkEditIssue;
		protected System.Web.UI.WebControls.LinkButton LinkIssues;

		protected string m_IssueUri;

		public WFIssueDetail()
		{
			Page.Init += new System.EventHandler(Page_Init);
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
			CommentGrid.ItemCommand += new DataGridCommandEventHandler(Comment_ItemCommand);
			LinkEditIssue.Click += new System.EventHandler(LinkEditIssue_Click);
			LinkIssues.Click += new System.EventHandler(LinkIssues_Click);
			Load += new System.EventHandler(Page_Load);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			LabelErrorText.Text = "";
			try
			{
				Session[Common.SessionActive].ToString();
				// Either key missing counts as an ended session. m_IssueUri is also needed on
				// postbacks by Comment_ItemCommand, which runs after Load.
				m_IssueUri = Session[Common.SessionIssueUri].ToString();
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
					ResourceManager rm = new ResourceManager("ITA.Application", typeof(WFIssueDetail).Module.Assembly);
					LabelTitle.Text = rm.GetString("All_Title");
					LabelPageName.Text = rm.GetString("IssueDetail_PageName");
					LabelIssueTitleStatic.Text = rm.GetString("EditIssue_Label_IssueTitle");
					LabelStatusStatic.Text = rm.GetString("EditIssue_Label_Status");
					LabelReferenceIDStatic.Text = rm.GetString("EditIssue_Label_ReferenceID");
					LabelContactNameStatic.Text = rm.GetString("EditIssue_Label_ContactName");
					LinkEditIssue.Text = rm.GetString("IssueDetail_Link_EditIssue");
					LinkIssues.Text = rm.GetString("IssueDetail_Link_Issues");

					Issues thisIssue = new Issues();
					thisIssue.GetIssue(m_IssueUri);
					LabelIssueTitle.Text = Server.HtmlEncode(thisIssue.Title);
					LabelStatus.Text = Server.HtmlEncode(thisIssue.Status);
					LabelReferenceID.Text = Server.HtmlEncode(thisIssue.ReferenceID);
					LabelContactName.Text = Server.HtmlEncode(thisIssue.AssociatedContact);
					// These copies are made only on a first view; a postback leaves whatever the
					// last first view stored.
					Session[Common.SessionIssueTitle] = thisIssue.Title;
					Session[Common.SessionIssueStatus] = thisIssue.Status;
					Session[Common.SessionIssueReferenceID] = thisIssue.ReferenceID;
					// This replaces any contact name WFContacts stored with the issue's contact,
					// which is a "First Last" display name.
					Session[Common.SessionContactName] = thisIssue.AssociatedContact;

					// This is a second request after the PROPFIND above; if it fails, the fields
					// already shown stay and the error appears.
					CommentGrid.DataSource = thisIssue.CommentsDataView(m_IssueUri);
					CommentGrid.DataBind();
				}
				catch (Exception ex)
				{
					LabelErrorText.Text = ex.Message;
				}
			}
		}

		private void Comment_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// The comment is found by position, so it matches only while the issue's items are as
			// they were when shown; an index past the end throws into the catch.
			try
			{
				// The comments are read again, in the order they were shown, for the chosen row.
				DataRowView comment = new Issues().CommentsDataView(m_IssueUri)[e.Item.ItemIndex];
				Session[Common.SessionIssueComment] = comment["comment"].ToString();
				Session[Common.SessionIssueCommentDate] = comment["commentdate"].ToString();
			}
			catch (Exception ex)
			{
				LabelErrorText.Text = ex.Message;
				return;
			}
			// This line is reached only after both comment values were stored.
			Response.Redirect("WFViewComment.aspx");
		}

		private void LinkEditIssue_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFEditIssue.aspx");
		}

		private void LinkIssues_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("WFIssues.aspx");
		}
	}
}
