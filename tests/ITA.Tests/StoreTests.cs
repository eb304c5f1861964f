/*
 * Checks HTTPProtocolHandler's own calls against the store: creating a folder, setting and reading
 * properties, searching with and without a row range, renaming, deleting and the connection test.
 * The constants are request bodies; Patch takes a surname and Sql a folder URL through
 * string.Format. Each test works in folders of its own under the store's public root.
 */
using System;
using System.Net;
using ExchangeSDK.DAV;
using Xunit;

namespace ITA.Tests
{
	/// <summary>The WebDAV client's job, through HTTPProtocolHandler's own calls against the store.</summary>
	[Collection("program")]
	public class StoreTests
	{
		private const string Folder = Program.Store + "public/handler/";
		/// <summary>
		/// Sets the contact surname property to {0} on the target item.
		/// </summary>
		private const string Patch = "<?xml version=\"1.0\"?><a:propertyupdate xmlns:a=\"DAV:\"><a:set><a:prop><c:sn xmlns:c=\"urn:schemas:contacts:\">{0}</c:sn></a:prop></a:set></a:propertyupdate>";
		private const string Find = "<?xml version=\"1.0\"?><a:propfind xmlns:a=\"DAV:\"><a:prop><c:sn xmlns:c=\"urn:schemas:contacts:\"/></a:prop></a:propfind>";
		/// <summary>
		/// Lists the non-folder items directly inside {0}, sorted by surname, which the order
		/// checks below rely on.
		/// </summary>
		private const string Sql = "<?xml version=\"1.0\"?><a:searchrequest xmlns:a=\"DAV:\"><a:sql>SELECT \"urn:schemas:contacts:sn\" FROM SCOPE('shallow traversal of \"{0}\"') WHERE \"DAV:isfolder\" = false ORDER BY \"urn:schemas:contacts:sn\"</a:sql></a:searchrequest>";

		[Fact]
		public void HandlerCreatesReadsSearchesRenamesAndDeletes()
		{
			HTTPProtocolHandler handler = new HTTPProtocolHandler();
			handler.CreateFolder(Folder, "");
			// Patching a path where no item exists yet creates it, as the Propfind below shows.
			handler.Proppatch(Folder + "b", string.Format(Patch, "Brown"));
			handler.Proppatch(Folder + "a", string.Format(Patch, "Adams"));
			Assert.Contains(">Brown<", handler.Propfind(Folder + "b", Find));
			Assert.NotNull(handler.ExchangeVersion);

			string all = handler.Search(Folder, string.Format(Sql, Folder));
			// The ORDER BY puts Adams before Brown in the response.
			Assert.True(all.IndexOf("Adams") < all.IndexOf("Brown"));
			// The range 1, 1 yields only the second of the two sorted items, so rows are counted
			// from zero.
			string second = handler.SearchByRow(Folder, string.Format(Sql, Folder), 1, 1);
			Assert.Contains("Brown", second);
			Assert.DoesNotContain("Adams", second);

			// Renaming the folder moves its items along; the target is given without a trailing
			// slash.
			handler.Rename(Folder, Program.Store + "public/handler2");
			Assert.Contains(">Adams<", handler.Propfind(Program.Store + "public/handler2/a", Find));
			handler.Delete(Program.Store + "public/handler2/");
			handler.Connecttest(Program.Store + "public/");
			// Items of the deleted folder read back as a 404 WebException.
			WebException gone = Assert.Throws<WebException>(() => handler.Propfind(Program.Store + "public/handler2/a", Find));
			Assert.Contains("(404) Not Found", gone.Message);
		}

		[Fact]
		public void HandlerRefusesRenameOntoExistingFolder()
		{
			HTTPProtocolHandler handler = new HTTPProtocolHandler();
			handler.CreateFolder(Program.Store + "public/first/", "");
			handler.CreateFolder(Program.Store + "public/second/", "");
			WebException refused = Assert.Throws<WebException>(() => handler.Rename(Program.Store + "public/first/", Program.Store + "public/second"));
			// Renaming onto an existing folder is refused with 412.
			Assert.Contains("412", refused.Message);
			// The source folder can still be read after the refused rename.
			handler.Propfind(Program.Store + "public/first/", Find);
		}
	}
}
