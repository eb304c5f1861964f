using System;
using System.Data;

namespace ExchangeSDK.Application.ITA
{
	/// <summary>
	/// The companies are the folders of the application's base folder.
	/// </summary>
	public class Company
	{
		/// <summary>
		/// Every company by name, with the columns displayname, href and, when countIssues is set,
		/// the counts of its issues in the columns Active, Resolved, Closed and Total. total is the
		/// number of companies and startRow the first row of the page asked for.
		/// </summary>
		public DataView CompaniesDataView(string baseUri, out int total, out int startRow, int pageIndex, int pageSize, bool countIssues)
		{
			DataTable table = Utility.Search(baseUri, new string[] { "DAV:displayname" }, true, "DAV:displayname");
			foreach (string count in new string[] { "Active", "Resolved", "Closed", "Total" })
			{
				DataColumn column = new DataColumn(count, typeof(int));
				column.DefaultValue = 0;
				table.Columns.Add(column);
			}

			if (countIssues)
			{
				Issues issuesOfCompany = new Issues();
				foreach (DataRow row in table.Rows)
				{
					DataView issues = issuesOfCompany.IssuesDataView(row["href"] + Common.IssuesFolder + "/");
					foreach (DataRowView issue in issues)
					{
						string status = issue["status"].ToString();
						if (status == "Active" || status == "Resolved" || status == "Closed")
							row[status] = (int)row[status] + 1;
					}
					row["Total"] = issues.Count;
				}
			}
			total = table.Rows.Count;
			startRow = pageIndex * pageSize;
			return table.DefaultView;
		}
	}
}
