using System;
using System.Data;
using ExchangeSDK.DAV;

namespace ExchangeSDK.Application.ITA
{
	/// <summary>
	/// A contact item of the store, read and written through the public contact schema. A contact's
	/// display name is "First Last"; issues refer to a contact by that name.
	/// </summary>
	public class Contact
	{
		public string FirstName = "";
		public string LastName = "";
		public string Title = "";
		public string Webpage = "";
		public string Email = "";
		public string BusinessPhone = "";
		public string BusinessFax = "";
		public string MobilePhone = "";
		public string Street = "";
		public string City = "";
		public string State = "";
		public string Code = "";
		public string Country = "";

		private const string NS = "urn:schemas:contacts:";

		// The store's names of the fields above, in the same order as Values.
		private static readonly string[] Names = { NS + "givenName", NS + "sn", NS + "title", NS + "businesshomepage",
			NS + "email1", NS + "telephoneNumber", NS + "facsimiletelephonenumber", NS + "mobile", NS + "street",
			NS + "l", NS + "st", NS + "postalcode", NS + "co" };

		private string[] Values
		{
			get { return new string[] { FirstName, LastName, Title, Webpage, Email, BusinessPhone, BusinessFax, MobilePhone, Street, City, State, Code, Country }; }
			set
			{
				FirstName = value[0]; LastName = value[1]; Title = value[2]; Webpage = value[3]; Email = value[4];
				BusinessPhone = value[5]; BusinessFax = value[6]; MobilePhone = value[7]; Street = value[8];
				City = value[9]; State = value[10]; Code = value[11]; Country = value[12];
			}
		}

		/// <summary>
		/// Fills the fields from the item at uri. A missing item throws the WebException whose
		/// message holds "(404) Not Found".
		/// </summary>
		public void GetContact(string uri)
		{
			DataRow row = Utility.Propfind(uri, Names).Rows[0];
			string[] values = new string[Names.Length];
			for (int i = 0; i < Names.Length; i++)
				values[i] = row[i + 1].ToString();
			Values = values;
		}

		/// <summary>
		/// Writes every field to the item at uri, creating a missing item. Returns 0 when written,
		/// 1 when both names are empty, 2 when a name is spaces only, 3 when Common holds no user name.
		/// </summary>
		public uint ModifyContact(string uri)
		{
			if (Common.Username == null || Common.Username.Length == 0)
				return 3;
			if (FirstName.Length == 0 && LastName.Length == 0)
				return 1;
			if ((FirstName.Length > 0 && FirstName.Trim().Length == 0) || (LastName.Length > 0 && LastName.Trim().Length == 0))
				return 2;
			Utility.Proppatch(uri, Names, Values);
			return 0;
		}

		public void DeleteContact(string uri)
		{
			HTTPProtocolHandler handler = new HTTPProtocolHandler();
			handler.Delete(uri);
		}

		/// <summary>
		/// The contacts of a folder sorted by display name, with the columns DisplayName and href.
		/// </summary>
		public DataView ContactsSmallDataView(string contactsFolderUri)
		{
			DataTable table = Utility.Search(contactsFolderUri, new string[] { NS + "givenName", NS + "sn" }, false, null);
			table.Columns.Add("DisplayName", typeof(string), "givenName + ' ' + sn");
			return new DataView(table, "", "DisplayName", DataViewRowState.CurrentRows);
		}

		/// <summary>
		/// The index of the row whose display name is name, -1 when there is none.
		/// </summary>
		public void FindContactInDataview(DataView view, string name, out int index)
		{
			for (index = 0; index < view.Count; index++)
			{
				if (view[index]["DisplayName"].ToString() == name)
					return;
			}
			index = -1;
		}
	}
}
