/*
 * Code-behind for a page whose OnInit only attaches an empty Load handler before calling the base,
 * so the page's output comes from its markup alone.
 */
namespace pacientes
{
	using Elrevia.Delphi;
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	
	[TUnitName("pacientes")]
	public class TFrmPaciente : System.Web.UI.Page
	{		
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		
		protected override void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		public TFrmPaciente()
		{
		}
	}
	
	namespace Units
	{
	}
}
