/*
 * Tests filtering, sorting, paging and deleting on the doctors list of the running site. Each test
 * instance reseeds the 17 doctors and opens the list, and ByName builds the expected name order in
 * code. The tests expect 10 rows per page: the first page takes 10 names, and 12 "Ma" doctors
 * leave 2 on page 2.
 */
using System.Linq;
using Xunit;
using static Clinica.Tests.Db;

namespace Clinica.Tests
{
	/// <summary>The doctors list, medicos.aspx, on 17 doctors: 12 whose names start with "Ma".</summary>
	public class MedicosTests
	{
		/// <summary>
		/// 9 doctors are in Cardiologia, 7 in Clínica Geral and only Zeca Alves in Dermatologia;
		/// O'Neil Costa puts a quote in a name.
		/// </summary>
		static readonly (string nome, int especialidade)[] Doctors =
		{
			("Ana Souza", Cardiologia), ("Bruno Lima", ClinicaGeral), ("Carla Dias", Cardiologia),
			("O'Neil Costa", ClinicaGeral), ("Zeca Alves", Dermatologia),
			("Manuel Ramos", Cardiologia), ("Marcela Freitas", ClinicaGeral), ("Marcos Pinto", Cardiologia),
			("Maria Lopes", ClinicaGeral), ("Mariana Cruz", Cardiologia), ("Marta Vieira", ClinicaGeral),
			("Mateus Rocha", Cardiologia), ("Matheus Gomes", ClinicaGeral), ("Mauro Teixeira", Cardiologia),
			("Max Moreira", ClinicaGeral), ("Maximiliano Reis", Cardiologia), ("Maxwell Duarte", Cardiologia),
		};

		/// <summary>
		/// Field initializers run before the constructor body, so the table is reset before the
		/// list is opened; codes follows the order of Doctors.
		/// </summary>
		readonly int[] codes = Reset(Doctors);
		readonly Browser browser = new Browser();

		public MedicosTests() => browser.Open("medicos.aspx");

		/// <summary>
		/// Ordinal order puts a space before letters: "Max Moreira" comes before "Maximiliano
		/// Reis", and "Maria Lopes" before "Mariana Cruz".
		/// </summary>
		static string[] ByName(System.Func<(string nome, int especialidade), bool> where) =>
			Doctors.Where(where).Select(d => d.nome).OrderBy(n => n, System.StringComparer.Ordinal).ToArray();

		[Fact]
		public void First_visit_lists_the_doctors_by_name_with_their_specialty()
		{
			Assert.Equal(ByName(d => true).Take(10), browser.Grid().Select(r => r.nome));
			Assert.Equal(("Carla Dias", "Cardiologia"), browser.Grid().Select(r => (r.nome, r.especialidade)).ElementAt(2));
			var (options, selected) = browser.Select("dropEspecialidade");
			Assert.Equal(new[] { "Todas", "Cardiologia", "Clínica Geral", "Dermatologia", "Pediatria" }, options.Select(o => o.text));
			// There is no specialty filter at first: the selected value is "0", none of Db's
			// specialty codes.
			Assert.Equal("0", selected);
		}

		[Fact]
		public void Filter_by_name_start_and_specialty()
		{
			browser.Click("Button2", ("txtNome", "Mar"));
			Assert.Equal(ByName(d => d.nome.StartsWith("Mar")), browser.Grid().Select(r => r.nome));
			// Changing the specialty posts back by itself and keeps the typed name.
			browser.PostBack(browser.Name("dropEspecialidade"), ("dropEspecialidade", ClinicaGeral.ToString()));
			Assert.Equal(ByName(d => d.nome.StartsWith("Mar") && d.especialidade == ClinicaGeral), browser.Grid().Select(r => r.nome));
			// The list still filters on Clínica Geral, which O'Neil Costa is in, so only the
			// quoted name is tested here.
			browser.Click("Button2", ("txtNome", "O'Neil"));
			Assert.Equal(new[] { "O'Neil Costa" }, browser.Grid().Select(r => r.nome));
			// A name of spaces only filters nothing, leaving Dermatologia's one doctor.
			browser.Click("Button2", ("txtNome", "   "), ("dropEspecialidade", Dermatologia.ToString()));
			Assert.Equal(new[] { "Zeca Alves" }, browser.Grid().Select(r => r.nome));
		}

		[Fact]
		public void Headers_sort_by_their_column()
		{
			browser.ClickLink("Especialidade");
			// 9 doctors in Cardiologia, then Clínica Geral.
			Assert.Equal(Enumerable.Repeat("Cardiologia", 9).Append("Clínica Geral"), browser.Grid().Select(r => r.especialidade));
			browser.ClickLink("Nome");
			Assert.Equal(ByName(d => true).Take(10), browser.Grid().Select(r => r.nome));
		}

		[Fact]
		public void Pager_keeps_the_filter_and_the_sort()
		{
			browser.Click("Button2", ("txtNome", "Ma"));
			browser.ClickLink("Especialidade");
			// Looking after "DataGrid1" picks the grid's pager link 2 and not another link with
			// that text.
			browser.ClickLink("2", "DataGrid1");
			// 12 "Ma" doctors sorted by specialty: 7 in Cardiologia, then 5 in Clínica Geral.
			var page2 = browser.Grid();
			Assert.Equal(2, page2.Count);
			Assert.All(page2, r => Assert.StartsWith("Ma", r.nome));
			Assert.All(page2, r => Assert.Equal("Clínica Geral", r.especialidade));
			// A new filter from page 2 starts again at the first page.
			browser.Click("Button2", ("txtNome", "Mari"));
			// The list is still sorted by specialty: Mariana Cruz is in Cardiologia and Maria
			// Lopes in Clínica Geral.
			Assert.Equal(new[] { "Mariana Cruz", "Maria Lopes" }, browser.Grid().Select(r => r.nome));
		}

		[Fact]
		public void Delete_asks_first_then_removes_that_row_only_whatever_the_sort()
		{
			browser.ClickLink("Especialidade");
			// In specialty order the second row is a Cardiologia doctor, not the second by name,
			// so a delete by position in name order would miss it.
			var second = browser.Grid()[1].nome;
			Assert.Matches("onclick=\"return confirm\\(&quot;Tem certeza", browser.Html);
			// Searching after the name's cell picks the Excluir link on that doctor's row.
			browser.ClickLink("Excluir", ">" + second + "<");
			Assert.Equal(Doctors.Select(d => d.nome).Where(n => n != second).OrderBy(n => n), Medicos().Select(m => m.nome).OrderBy(n => n));
			Assert.DoesNotContain(second, browser.Grid().Select(r => r.nome));
			// Still sorted by specialty: the 8 left in Cardiologia, then Clínica Geral.
			Assert.Equal(Enumerable.Repeat("Cardiologia", 8).Concat(Enumerable.Repeat("Clínica Geral", 2)), browser.Grid().Select(r => r.especialidade));
			// The same delete sent again from the page before deletes nothing more.
			browser.Back();
			browser.ClickLink("Excluir", ">" + second + "<");
			// Back shows the page from before the delete, so this post repeats it for a row
			// already gone; 16 rows must remain.
			Assert.Equal(16, Medicos().Count);
			// Back from a doctor's form, the list still deletes the doctor clicked.
			var (first, third) = (browser.Grid()[0], browser.Grid()[2]);
			browser.Open(third.href);
			browser.Back();
			browser.ClickLink("Excluir", ">" + first.nome + "<");
			Assert.Equal(Doctors.Select(d => d.nome).Except(new[] { second, first.nome }).OrderBy(n => n), Medicos().Select(m => m.nome).OrderBy(n => n));
		}

		[Fact]
		public void A_lost_session_reads_the_doctors_again()
		{
			browser.ClickLink("Especialidade");
			var second = browser.Grid()[1].nome;
			browser.LoseSession();
			browser.ClickLink("Excluir", ">" + second + "<");
			Assert.Equal(Doctors.Select(d => d.nome).Where(n => n != second).OrderBy(n => n), Medicos().Select(m => m.nome).OrderBy(n => n));
			Assert.DoesNotContain(second, browser.Grid().Select(r => r.nome));
		}

		[Fact]
		public void Deleting_the_only_row_of_the_last_page_shows_the_page_before()
		{
			browser.Click("Button2", ("txtNome", "Ma"));
			browser.ClickLink("2", "DataGrid1");
			var page2 = browser.Grid().Select(r => r.nome).ToArray();
			Assert.Equal(new[] { "Maximiliano Reis", "Maxwell Duarte" }, page2);
			// Max Moreira ends page 1 in ordinal order, leaving these two alone on page 2.
			browser.ClickLink("Excluir", ">Maximiliano Reis<");
			browser.ClickLink("Excluir", ">Maxwell Duarte<");
			// With page 2 emptied, the list must fall back to page 1; 17 - 2 leaves 15 rows.
			Assert.Equal(ByName(d => d.nome.StartsWith("Ma")).Take(10), browser.Grid().Select(r => r.nome));
			Assert.Equal(15, Medicos().Count);
		}

		[Fact]
		public void Name_opens_the_form_for_that_doctor_and_Novo_opens_an_empty_one()
		{
			// codes[0] is Ana Souza's code, as Reset returns codes in seeding order.
			Assert.Equal("cadmedico.aspx?cod=" + codes[0], browser.Grid().Single(r => r.nome == "Ana Souza").href);
			browser.Click("Button1");
			Assert.EndsWith("/cadmedico.aspx", browser.Url.AbsoluteUri);
		}
	}
}
