/*
 * Application class whose application, session and request handlers are all empty, and whose
 * constructor calls an empty InitializeComponent, so the class itself adds no behaviour to the
 * request pipeline.
 */
namespace Global
{
	using Elrevia.Delphi;
	using System.Web.SessionState;
	
	
	[TUnitName("Global")]
	public class TGlobal : System.Web.HttpApplication
	{		
		private void InitializeComponent()
		{
		}
		
		protected void Application_Start(object sender, System.EventArgs e)
		{
		}
		
		protected void Session_Start(object sender, System.EventArgs e)
		{
		}
		
		protected void Application_BeginRequest(object sender, System.EventArgs e)
		{
		}
		
		protected void Application_EndRequest(object sender, System.EventArgs e)
		{
		}
		
		protected void Application_AuthenticateRequest(object sender, System.EventArgs e)
		{
		}
		
		protected void Application_Error(object sender, System.EventArgs e)
		{
		}
		
		protected void Session_End(object sender, System.EventArgs e)
		{
		}
		
		protected void Application_End(object sender, System.EventArgs e)
		{
		}
		
		public TGlobal()
		{
			InitializeComponent();
		}
	}
	
	namespace Units
	{
	}
}
