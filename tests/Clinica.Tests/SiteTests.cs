using Xunit;

namespace Clinica.Tests
{
	public class SiteTests
	{
		[Fact]
		public void Home_page_comes_through_the_master_page_with_the_menu()
		{
			var browser = new Browser();
			browser.Open("Default.aspx");
			Assert.Contains("<h1>Clínica</h1>", browser.Html);
			foreach (var (page, heading) in new[] { ("Default.aspx", "Clínica"), ("medicos.aspx", "Médicos"), ("pacientes.aspx", "Pacientes") })
			{
				Assert.Contains("href=\"" + page + "\"", browser.Html);
				var next = new Browser();
				next.Open(page);
				Assert.Contains("<h1>" + heading + "</h1>", next.Html);
			}
		}

		[Fact]
		public void Patients_page_opens_with_the_menu()
		{
			var browser = new Browser();
			browser.Open("pacientes.aspx");
			Assert.Contains("<h1>Pacientes</h1>", browser.Html);
			Assert.Contains("href=\"medicos.aspx\"", browser.Html);
		}
	}
}
