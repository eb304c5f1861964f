 /*
  * Sends WebDAV-style requests to a URI with NTLM credentials and returns the response body as a
  * string. The credentials come from the static Common class and are copied once in the
  * constructor, so Common must be filled before a handler is created; later changes to Common do
  * not reach an existing handler. Each public verb method passes its method name, body and row
  * range to the private Action. Action builds the request, adds headers for that verb, writes the
  * body as UTF-8, reads the UTF-8 reply and stores the MS-WebStorage response header in
  * ExchangeVersion.
  */
 using System;

namespace ExchangeSDK.DAV
{
	public class HTTPProtocolHandler
  {
		/// <summary>
		/// Headers.Get gives null when the server sends no MS-WebStorage header, so this can be
		/// null after a successful call.
		/// </summary>
		public string ExchangeVersion;	// This string is set as a result of a successful call to Action method.
		/// <summary>
		/// When true, every request except RENAME carries "Overwrite: t"; RENAME always sends "f"
		/// whatever this is set to.
		/// </summary>
		public bool Overwrite;
		private string m_username;
		private string m_password;
		private string m_domain;

		public HTTPProtocolHandler()
		{
			Overwrite = false;
			m_username = ExchangeSDK.Application.ITA.Common.Username;
			m_password = ExchangeSDK.Application.ITA.Common.Password;
			m_domain = ExchangeSDK.Application.ITA.Common.Domain;
			// An empty username only writes a trace line; the handler is still built and requests
			// go out with empty credentials.
			if (m_username.Length == 0)
				System.Diagnostics.Trace.WriteLine("User information is missing from Common class. The developer must verify when this information is set and fix.");
		}

    public string Rename(string Uri, string NewUri)
    {
      try
      {
        // NewUri travels as the body; Action moves it into the Destination header and sends an
        // empty body.
        return Action(Uri, "RENAME", NewUri, 0, 0);
      }
    catch (Exception ex)
      {
      throw ex;
      }
    }
    public string Delete(string Uri)
    {
      try
      {
        return Action(Uri, "DELETE", "", 0, 0);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    public string Search(string Uri, string Body)
    {
      try
      {
        return Action(Uri, "SEARCH", Body, 0, 0);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    public string SearchByRow(string Uri, string Body, int StartRow, int EndRow)
    {
      try
      {
        // The row bounds become a "Range: rows=StartRow-EndRow" header, e.g. 0 and 24 give
        // rows=0-24, on a plain SEARCH request.
        return Action(Uri, "SEARCHBYROW", Body, StartRow, EndRow);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
		public string Propfind(string Uri, string Body)
		{
			try
			{
				return Action(Uri, "PROPFIND", Body, 0, 0);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		} // end of Propfind
    public string CreateFolder(string Uri, string Body)
    {
      try
      {
        return Action(Uri, "MKCOL", Body, 0, 0);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    public string Proppatch(string Uri, string Body)
    {
      try
      {
        return Action(Uri, "PROPPATCH", Body, 0, 0);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
		/// <summary>
		/// Method is checked case-insensitively against the pseudo-verbs SEARCHBYROW and RENAME,
		/// which are rewritten into the real HTTP methods SEARCH and MOVE; any other value is sent
		/// unchanged.
		/// </summary>
		private string Action(string Uri, string Method, string Body, int StartRow, int EndRow)
		{
			System.Diagnostics.Trace.WriteLine("Entering Action with Method: " + Method + " URI: " + Uri);
			string		sResult;
			System.Net.HttpWebRequest oHttpWebRequest;
			byte[]		data = null;

			try
			{
				System.Net.CredentialCache oCredentialsCache = new System.Net.CredentialCache();
				// The credential is registered for this exact URI and only for the NTLM scheme.
				oCredentialsCache.Add(new System.Uri(Uri), "NTLM", new System.Net.NetworkCredential(m_username, m_password, m_domain));


				oHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Uri);
        oHttpWebRequest.Credentials = oCredentialsCache;
        if (String.Compare(Method, "SEARCHBYROW", true) == 0)
        {
          oHttpWebRequest.Method = "SEARCH";
          oHttpWebRequest.AddRange("rows", StartRow, EndRow);
        }
        else
        {
          oHttpWebRequest.Method = Method;
        }
				
				// This test uses the Method parameter, not the request's method, so it still
				// matches RENAME after the SEARCHBYROW branch above.
				if (String.Compare(Method, "RENAME", true) == 0)
				{
					oHttpWebRequest.Headers.Add("Destination", Body);
          oHttpWebRequest.Headers.Add("Allow-Rename", "t");
          oHttpWebRequest.Method = "MOVE";
          oHttpWebRequest.Headers.Add("Overwrite", "f");
          // Clearing the body makes the MOVE request carry Content-Length 0.
          Body = "";
				}
				else 
				{
					// Depth 0 limits PROPFIND to the resource itself and excludes its children.
					if (String.Compare(Method, "PROPFIND", true) == 0)
						oHttpWebRequest.Headers.Add("depth", "0");

					if (String.Compare(Method, "DELETE", false) == 1)
					{
						oHttpWebRequest.Headers.Add("translate", "f");
						oHttpWebRequest.ContentType = "text/xml";
					}

					if (Overwrite == true)
					{
						oHttpWebRequest.Headers.Add("Overwrite", "t");
					}
				}

				data = System.Text.Encoding.UTF8.GetBytes(Body);

				// ContentLength must be set before GetRequestStream, and it must equal the number
				// of bytes written.
				oHttpWebRequest.ContentLength = data.Length;

				System.IO.Stream requestStream = oHttpWebRequest.GetRequestStream();
				requestStream.Write(data, 0, data.Length);
				requestStream.Close();
			}
			catch (Exception ex)
			{
				throw ex;
			}

			System.Net.WebResponse objResponse = null;
			try
			{
				objResponse = oHttpWebRequest.GetResponse();
        try
        {
          // The version header is read before the body, so ExchangeVersion is set even if reading
          // the body later fails.
          ExchangeVersion = objResponse.Headers.Get("MS-WebStorage");
        }
        catch
        {
          ExchangeVersion = "";
        }

				System.IO.Stream stream = objResponse.GetResponseStream();
				// The reply is always decoded as UTF-8, whatever charset the server declares.
				System.Text.Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
				System.IO.StreamReader  sr = new System.IO.StreamReader(stream, encode);

				sResult = sr.ReadToEnd();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exiting Action with an EXCEPTION: " + ex.Message);
				throw ex;
			}
			finally
			{
				// The response is closed on both the success and the failure path, which releases
				// the connection.
				if (objResponse != null)
					objResponse.Close();
			}
			System.Diagnostics.Trace.WriteLine("Exiting Action Normally.");
			return sResult;
		} // end of Action

		/// <summary>
		/// No credentials are attached here, so this only checks that the URI answers; an error
		/// status from GetResponse raises a WebException, which is rethrown.
		/// </summary>
		public void Connecttest(string Uri)
		{
			try
			{
				System.Net.WebRequest oHttpWebRequest = System.Net.WebRequest.Create(Uri);
				oHttpWebRequest.GetResponse().Close();
			}
			catch (Exception ex)
			{
				throw ex;
			}

		} // end of Connecttest

	}
} // end of namespace ExchangeSDK.DAV
