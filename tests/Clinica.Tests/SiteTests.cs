/*
 * Checks that Default.aspx links each menu page and that each page opens with its heading.
 */
using Xunit;

namespace Clinica.Tests
{
	public class SiteTests
	{
		[Fact]
		public void Home_page_comes_through_the_master_page_and_its_menu_opens_every_page()
		{
			var browser = new Browser();
			browser.Open("Default.aspx");
			Assert.Contains("<h1>Clínica</h1>", browser.Html);
			foreach (var (page, heading) in new[] { ("Default.aspx", "Clínica"), ("medicos.aspx", "Médicos"), ("pacientes.aspx", "Pacientes") })
			{
				Assert.Contains("href=\"" + page + "\"", browser.Html);
				// A fresh Browser opens each page, so no cookie from the home page helps it.
				var next = new Browser();
				next.Open(page);
				Assert.Contains("<h1>" + heading + "</h1>", next.Html);
			}
		}
	}
}
