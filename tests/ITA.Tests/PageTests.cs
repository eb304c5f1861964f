/*
 * Drives each page over HTTP as a user would, through Browser, which sends ASP.NET postbacks
 * chosen by link text and, where needed, by the text of a table row, and keeps the session cookie
 * between requests. A test starts from the home page so that a session exists, then chains Click
 * and Post calls. Post sends back every field the current form rendered and replaces only the
 * named ones. Assertions read element text by id, the URL reached after redirects, or raw markup.
 * Several tests change the shared store data by renaming, editing or deleting.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace ITA.Tests
{
	/// <summary>Each page's job, driven over HTTP through the running program as a browser would.</summary>
	[Collection("program")]
	public class PageTests
	{
		[Fact]
		public void HomeListsCompaniesWithIssueCountsOnPages()
		{
			Browser home = new Browser().Get("");
			// The grid renders name, href and the four issue counts as adjacent cells, matching
			// the figures the library test reads.
			Assert.Contains("<td>Alder Logistics</td><td>" + Program.BaseUri + "Alder%20Logistics/</td><td>1</td><td>1</td><td>1</td><td>3</td>", home.Html);
			// The label shows the total across all pages, 13, not the number of rows on one page.
			Assert.Equal("13", home.Text("LabelNumberCompanies"));
			// A company from the second page is absent until the pager link 2 is clicked, and then
			// the first company is no longer shown.
			Assert.DoesNotContain("Maple Dental", home.Html);
			home.Click("2");
			Assert.Contains("Maple Dental", home.Html);
			Assert.DoesNotContain("Alder Logistics", home.Html);
		}

		[Fact]
		public void AdminSetsCredentialsMissingFromWebConfig()
		{
			string config = Program.RunFolder + "/www/web.config";
			// Written beside it and moved over it, so the program never reads a half-written file.
			File.WriteAllLines(config + ".new", Array.FindAll(File.ReadAllLines(config), line => !line.Contains("key=\"Username\"")));
			File.Delete(config);
			File.Move(config + ".new", config);
			// The program restarts on the change; a request that meets the restart can fail, and is sent again.
			Browser home = new Browser();
			// Up to 30 tries, a second apart; the loop ends once a page has loaded whose LabelHelp
			// is not empty.
			for (int i = 0; i < 30 && (home.Html == null || home.Text("LabelHelp") == ""); i++)
			{
				Thread.Sleep(1000);
				try { home.Get(""); }
				catch (WebException) { }
			}
			Assert.Contains("credentials are not set", home.Text("LabelHelp"));
			// Without credentials the Manage companies link is rendered disabled.
			Assert.Contains("<a id=\"LinkManageCompanies\" class=\"aspNetDisabled\">", home.Html);

			// Saving a username on the Administration page leads back to default.aspx, where the
			// companies are listed again.
			home.Click("Administration").Post("LinkSaveChanges", "TextUsername", "ita");
			Assert.EndsWith("default.aspx", home.Url);
			Assert.Contains("Alder Logistics", home.Html);
		}

		[Fact]
		public void EditCompanyRenamesItAndKeepsItsContact()
		{
			// The row text picks the Edit link in the row holding that company, not the first Edit
			// link on the page.
			Browser page = new Browser().Get("").Click("Manage companies").Click("Edit", "Dunmore Printing");
			// The edit page comes prefilled with the company's contact.
			Assert.Equal("Owen", page.Fields()["TextFirstName"]);
			// Each invalid name is refused with its own message: empty, containing a slash, and
			// 128 characters, one over the limit of 127.
			Assert.Equal("Enter a company name.", page.Post("LinkSaveChanges", "TextCompanyName", "").Text("LabelErrorText"));
			Assert.Equal("/ cannot be used in a company name.", page.Post("LinkSaveChanges", "TextCompanyName", "Dun/more").Text("LabelErrorText"));
			Assert.Contains("at most 127", page.Post("LinkSaveChanges", "TextCompanyName", new string('x', 128)).Text("LabelErrorText"));

			// With empty contact names the page stays put and reports that the contact was not
			// saved.
			page.Post("LinkSaveChanges", "TextCompanyName", "Dunmore Print House", "TextFirstName", "", "TextLastName", "");
			Assert.Equal("The company's contact details were not saved.", page.Text("LabelErrorText"));
			// The form still holds the new company name, so this post only supplies contact
			// fields; it saves and redirects to the company list.
			page.Post("LinkSaveChanges", "TextFirstName", "Owen", "TextLastName", "Dunmore", "TextJobTitle", "Director");
			Assert.EndsWith("WFCompanies.aspx", page.Url);
			Assert.DoesNotContain("Dunmore Printing", page.Html);
			// The job title shows up under the renamed company, so the contact moved with it.
			Assert.Equal("Director", page.Click("Edit", "Dunmore Print House").Fields()["TextJobTitle"]);
		}

		[Fact]
		public void EditContactStoresTheChangedFields()
		{
			Browser page = new Browser().Get("").Click("Contacts", "Birch Office Supply").Click("Select", "Ana Ruiz");
			Assert.Equal("Ana Ruiz", page.Text("LabelContactName"));
			page.Click("Edit contact");
			// Emptying only the last name is enough to be refused.
			Assert.Equal("Enter both a first and a last name.", page.Post("LinkSaveChanges", "TextLastName", "").Text("LabelErrorText"));

			page.Post("LinkSaveChanges", "TextFirstName", "Anna", "TextLastName", "Ruiz", "TextCity", "Bradford");
			// After saving, the page returns to the contact view showing the new name and city.
			Assert.EndsWith("WFContactIssue.aspx", page.Url);
			Assert.Equal("Anna Ruiz", page.Text("LabelContactName"));
			Assert.Contains("City: Bradford", page.Html);
		}

		[Fact]
		public void DeleteContactAsksFirst()
		{
			Browser page = new Browser().Get("").Click("Contacts", "Birch Office Supply").Click("Select", "Tom Hale").Click("Delete contact");
			// Delete contact first leads to a confirmation, and Cancel returns with the contact
			// still listed.
			page.Click("Cancel");
			Assert.Contains("Tom Hale", page.Html);
			// The second Delete contact click is the confirmation page's link of the same text.
			page.Click("Select", "Tom Hale").Click("Delete contact").Click("Delete contact");
			Assert.EndsWith("WFContacts.aspx", page.Url);
			Assert.DoesNotContain("Tom Hale", page.Html);
		}

		[Fact]
		public void EditIssueChangesItsFieldsAndContact()
		{
			Browser page = new Browser().Get("").Click("Issues", "Cedar Health").Click("Select", "Invoice query");
			Assert.Equal("Raj Iyer", page.Text("LabelContactName"));
			page.Click("Edit issue");
			Assert.Equal("Enter an issue title.", page.Post("LinkSaveChanges", "TextIssueTitle", "").Text("LabelErrorText"));

			// Status posts the id of the chosen radio button, which shows as Active, and the
			// dropdown posts a contact's URL, which shows as that contact's name.
			page.Post("LinkSaveChanges", "TextIssueTitle", "Invoice dispute", "Status", "RadioButtonStatus1", "TextReferenceID", "R-9",
				"DropDownListContacts", Program.BaseUri + "Cedar%20Health/Contacts/c1");
			Assert.EndsWith("WFIssueDetail.aspx", page.Url);
			Assert.Equal(new[] { "Invoice dispute", "Active", "R-9", "Mia Stone" },
				new[] { page.Text("LabelIssueTitle"), page.Text("LabelStatus"), page.Text("LabelReferenceID"), page.Text("LabelContactName") });

			// The checkbox is itself the postback target, so the page shows Unassigned before
			// saving, and saving keeps it.
			page.Click("Edit issue").Post("CheckboxUnassigned", "CheckboxUnassigned", "on");
			Assert.Equal("Unassigned", page.Text("LabelContactName"));
			page.Click("Save changes");
			Assert.Equal("Unassigned", page.Text("LabelContactName"));
		}

		[Fact]
		public void ViewCommentShowsItEncodedAndLeadsBack()
		{
			// The comment is picked by the date text in its row.
			Browser page = new Browser().Get("").Click("Issues", "Alder Logistics").Click("Select", "Late delivery").Click("View", "2026-03-02");
			Assert.Equal("Late delivery", page.Text("LabelIssueTitle"));
			Assert.Equal("2026-03-02 10:15", page.Text("LabelCommentDate"));
			// Angle brackets and the ampersand appear as entities, so the comment text is
			// HTML-encoded when shown.
			Assert.Equal("The order arrived &lt;two&gt; days late &amp; damaged.", page.Text("LabelComment"));
			page.Click("Back to the issue");
			Assert.EndsWith("WFIssueDetail.aspx", page.Url);
		}

		[Fact]
		public void PageWithoutSessionLeadsToSessionEndAndHome()
		{
			// A fresh browser has no session when it asks for an inner page, and is redirected to
			// the session-end page.
			Browser page = new Browser().Get("WFEditIssue.aspx");
			Assert.EndsWith("WFSessEnd.aspx", page.Url);
			page.Click("Go to the home page");
			Assert.Contains("Alder Logistics", page.Html);
		}
	}
}
