/*
 * User control holding three hyperlinks declared in markup. OnInit attaches an empty Load handler
 * before calling base.OnInit, so its code adds nothing beyond the markup.
 */
namespace menu
{
	using Elrevia.Delphi;
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	
	[TUnitName("menu")]
	public class TMenu : System.Web.UI.UserControl
	{		
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		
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
		
		public TMenu()
		{
		}
	}
	
	namespace Units
	{
	}
}
