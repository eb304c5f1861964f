using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace ITA
{
	/// <summary>
	/// Application class. Application_Start copies the store's base URI and credentials from
	/// web.config's appSettings into Application state; errors are not handled here.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{
			// The appSettings keys are the Common application keys; a missing key stays null.
			foreach (string key in new string[] { ExchangeSDK.Application.ITA.Common.ApplicationBaseUri, ExchangeSDK.Application.ITA.Common.ApplicationUsername,
				ExchangeSDK.Application.ITA.Common.ApplicationPassword, ExchangeSDK.Application.ITA.Common.ApplicationDomain })
				Application[key] = System.Configuration.ConfigurationManager.AppSettings[key];

		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion
	}
}
