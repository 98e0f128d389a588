/*
 * Code-behind for a page that, during OnInit, creates a Firebird connection whose string comes
 * from the "conn.ConnectionString" app setting and hooks an empty Load handler; nothing here opens
 * the connection.
 */
namespace Default
{
	using Elrevia.Delphi;
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FirebirdSql.Data.FirebirdClient;
	
	
	[TUnitName("Default")]
	public class TFrmDefault : System.Web.UI.Page
	{		
		protected FirebirdSql.Data.FirebirdClient.FbConnection conn;
		
		private void InitializeComponent()
		{
			System.Configuration.AppSettingsReader configurationAppSettings = new System.Configuration.AppSettingsReader();
			this.conn = new FirebirdSql.Data.FirebirdClient.FbConnection();
			this.conn.ConnectionString = ((string)(configurationAppSettings.GetValue("conn.ConnectionString", typeof(string))));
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
		
		public TFrmDefault()
		{
		}
	}
	
	namespace Units
	{
		public static class Default
		{
		}
	}
}
