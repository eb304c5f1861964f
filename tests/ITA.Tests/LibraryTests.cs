/*
 * Exercises the library classes directly against the store started by the shared program fixture,
 * without going through the pages. Tests that write first create a folder of their own under the
 * store's public root, then read back through a fresh object, so any asserted value must come from
 * the store and not from the writer's fields. The company and comment tests read data already
 * present under BaseUri. Common.Username is static state shared by every test in the collection;
 * one test changes it and puts it back.
 */
using System;
using System.Data;
using System.Net;
using ExchangeSDK.Application.ITA;
using ExchangeSDK.DAV;
using Xunit;

namespace ITA.Tests
{
	/// <summary>The library classes against the store, and the rules the pages rest on.</summary>
	[Collection("program")]
	public class LibraryTests
	{
		[Fact]
		public void ContactIsWrittenReadListedFoundAndDeleted()
		{
			// A folder of its own keeps this contact apart from items other tests write to the
			// store.
			string folder = Program.Store + "public/contacts/";
			new HTTPProtocolHandler().CreateFolder(folder, "");
			Contact written = new Contact();
			written.FirstName = "Zoe";
			written.LastName = "Quinn";
			written.Country = "Chile";
			// ModifyContact returns 0 when it saves; the nonzero refusal codes are checked in
			// ModifyContactRefusesWithItsCode.
			Assert.Equal(0u, written.ModifyContact(folder + "zq"));

			// A new Contact, so the asserted fields can only have come back from the store.
			Contact read = new Contact();
			read.GetContact(folder + "zq");
			Assert.Equal("Quinn", read.LastName);
			Assert.Equal("Chile", read.Country);

			DataView view = read.ContactsSmallDataView(folder);
			int index;
			// The match is on the first and last name joined by a space, and index gives the row
			// position, whose href column is the item's URL.
			read.FindContactInDataview(view, "Zoe Quinn", out index);
			Assert.Equal(folder + "zq", view[index]["href"]);
			// A name with no matching row gives -1.
			read.FindContactInDataview(view, "Nobody", out index);
			Assert.Equal(-1, index);

			read.DeleteContact(folder + "zq");
			// After deletion the store's 404 surfaces from GetContact as a WebException.
			Assert.Contains("(404) Not Found", Assert.Throws<WebException>(() => read.GetContact(folder + "zq")).Message);
		}

		/// <summary>
		/// Each row maps one kind of input to its code: both names empty gives 1, a blank first
		/// name with a last name gives 2, and valid names with a null Username give 3.
		/// </summary>
		[Theory]
		[InlineData("", "", "ita", 1u)]
		[InlineData("  ", "Quinn", "ita", 2u)]
		[InlineData("Zoe", "Quinn", null, 3u)]
		public void ModifyContactRefusesWithItsCode(string first, string last, string user, uint code)
		{
			Contact contact = new Contact();
			contact.FirstName = first;
			contact.LastName = last;
			Common.Username = user;
			try
			{
				Assert.Equal(code, contact.ModifyContact(Program.Store + "public/refused"));
			}
			finally
			{
				// Restored in finally so a failed assert cannot leave later tests in the
				// collection without a username.
				Common.Username = "ita";
			}
		}

		[Fact]
		public void CompaniesAreListedWithIssueCountsAndPagingFigures()
		{
			int total, startRow;
			// All 13 companies come back in the view, not one page of them; total and startRow
			// carry the paging figures separately.
			DataView view = new Company().CompaniesDataView(Program.BaseUri, out total, out startRow, 1, 12, true);
			Assert.Equal(13, total);
			Assert.Equal(12, startRow);
			Assert.Equal(13, view.Count);
			DataRowView alder = view[0];
			Assert.Equal("Alder Logistics", alder["displayname"]);
			// The href is the company folder under BaseUri, with the space encoded as %20 and a
			// trailing slash.
			Assert.Equal(Program.BaseUri + "Alder%20Logistics/", alder["href"]);
			// Active, Resolved and Closed count the company's issues by status, and Total is their
			// sum: 1 + 1 + 1 = 3.
			Assert.Equal(new object[] { 1, 1, 1, 3 }, new object[] { alder["Active"], alder["Resolved"], alder["Closed"], alder["Total"] });
		}

		[Fact]
		public void IssueIsModifiedAndReadWithItsComments()
		{
			string folder = Program.Store + "public/issues/";
			new HTTPProtocolHandler().CreateFolder(folder, "");
			// The issue is stored as a numbered subfolder, so both levels must exist before
			// ModifyIssue writes to it.
			new HTTPProtocolHandler().CreateFolder(folder + "1/", "");
			Issues issue = new Issues();
			issue.Title = "Broken lid";
			issue.Status = "Resolved";
			issue.AssociatedContact = "Zoe Quinn";
			issue.ModifyIssue(folder + "1/");

			Issues read = new Issues();
			read.GetIssue(folder + "1/");
			Assert.Equal("Resolved", read.Status);
			Assert.Equal("Zoe Quinn", read.AssociatedContact);
			// Listing the parent folder returns the issue just written as its first row.
			Assert.Equal("Broken lid", read.IssuesDataView(folder)[0]["title"]);

			// Comments come from an issue already present under the first company, not from the
			// one written above.
			DataView comments = read.CommentsDataView(Program.BaseUri + "Alder%20Logistics/Issues/1/");
			Assert.Equal(2, comments.Count);
			Assert.Equal("2026-03-02 10:15", comments[0]["commentdate"]);
		}

		/// <summary>
		/// Each row checks what ParseForSpecialChars returns and which character it puts in bad: a
		/// slash is reported, an ampersand listed in ignore is passed over and leaves bad empty,
		/// and a colon is still reported when only the ampersand is ignored.
		/// </summary>
		[Theory]
		[InlineData("Acme/Ltd", "", true, "/")]
		[InlineData("Smith & Sons", "&", false, "")]
		[InlineData("Smith & Sons: 2", "&", true, ":")]
		public void SpecialCharactersAreFound(string text, string ignore, bool found, string badChar)
		{
			string bad;
			Assert.Equal(found, Common.ParseForSpecialChars(text, ignore, out bad));
			Assert.Equal(badChar, bad);
		}
	}
}
