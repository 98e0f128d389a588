/*
 * Drives the doctor form on the running site through a Browser and checks the MEDICO table with
 * Db. Each test first calls Reset, so none depends on rows left by another test.
 */
using System.Linq;
using Xunit;
using static Clinica.Tests.Db;

namespace Clinica.Tests
{
	/// <summary>The doctor form, cadmedico.aspx: new and edit.</summary>
	public class CadMedicoTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test starts with no cookies and an
		/// empty Back history.
		/// </summary>
		readonly Browser browser = new Browser();

		[Fact]
		public void New_doctors_are_inserted_with_codes_from_the_database()
		{
			Reset();
			browser.Open("cadmedico.aspx");
			Assert.Equal("", browser.Value("txtNome"));
			Assert.Equal(new[] { "Cardiologia", "Clínica Geral", "Dermatologia", "Pediatria" }, browser.Select("dropEspecialidade").options.Select(o => o.text));
			browser.Click("btnSalvar", ("txtNome", "José da Conceição"), ("txtCRM", "12345"), ("dropSexo", "M"), ("dropEspecialidade", Dermatologia.ToString()));
			Assert.EndsWith("/medicos.aspx", browser.Url.AbsoluteUri);
			// Url is the address of the final request, so it shows where the save led, and Grid
			// reads that page.
			Assert.Contains(("José da Conceição", "Dermatologia"), browser.Grid().Select(r => (r.nome, r.especialidade)));
			// An empty cod is a new doctor too.
			browser.Open("cadmedico.aspx?cod=");
			browser.Click("btnSalvar", ("txtNome", "Inês Araújo"), ("txtCRM", "678"), ("dropSexo", "F"), ("dropEspecialidade", Cardiologia.ToString()));
			// Medicos sorts by COD_MEDICO, so the expected order holds only while the second
			// insert gets the larger code.
			var medicos = Medicos();
			Assert.Equal(new[] { ("José da Conceição", Dermatologia, "12345", "M"), ("Inês Araújo", Cardiologia, "678", "F") },
				medicos.Select(m => (m.nome, m.especialidade, m.crm, m.sexo)));
			Assert.NotEqual(medicos[0].cod, medicos[1].cod);
		}

		[Fact]
		public void Edit_shows_the_doctor_and_saves_all_four_fields()
		{
			// Reset gives every doctor CRM 1234 and sex M, the values the form must show.
			int[] codes = Reset(("Ana Souza", Cardiologia), ("Bruno Lima", ClinicaGeral));
			browser.Open("cadmedico.aspx?cod=" + codes[1]);
			Assert.Equal("Bruno Lima", browser.Value("txtNome"));
			Assert.Equal("1234", browser.Value("txtCRM"));
			Assert.Equal("M", browser.Select("dropSexo").selected);
			Assert.Equal(ClinicaGeral.ToString(), browser.Select("dropEspecialidade").selected);
			browser.Click("btnSalvar", ("txtNome", "Bruna Conceição"), ("txtCRM", "999"), ("dropSexo", "F"), ("dropEspecialidade", Dermatologia.ToString()));
			Assert.EndsWith("/medicos.aspx", browser.Url.AbsoluteUri);
			Assert.Equal(new[] { (codes[0], "Ana Souza", Cardiologia, "1234", "M"), (codes[1], "Bruna Conceição", Dermatologia, "999", "F") }, Medicos());
		}

		[Fact]
		public void Edit_saves_that_doctor_after_another_form_or_a_lost_session()
		{
			// Back brings Ana's form back without asking the site after Bruno's was opened, so
			// this save posts Ana's page while the last form served was Bruno's.
			int[] codes = Reset(("Ana Souza", Cardiologia), ("Bruno Lima", ClinicaGeral));
			browser.Open("cadmedico.aspx?cod=" + codes[0]);
			browser.Open("cadmedico.aspx?cod=" + codes[1]);
			browser.Back();
			browser.Click("btnSalvar", ("txtNome", "Ana Lima"));
			browser.Open("cadmedico.aspx?cod=" + codes[1]);
			// With the session cookie gone, the save must still reach the doctor whose form the
			// page shows.
			browser.LoseSession();
			browser.Click("btnSalvar", ("txtNome", "Bruno Souza"));
			Assert.Equal(new[] { (codes[0], "Ana Lima"), (codes[1], "Bruno Souza") }, Medicos().Select(m => (m.cod, m.nome)));
		}
	}
}
