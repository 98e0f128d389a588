/*
 * Code-behind for the doctor list. InitializeComponent builds the adapter, commands and typed
 * table, and attaches the handlers. Page_Load fills the table, binds the grid and loads the
 * specialty list. The sort, page, filter and delete events each take the DataSet from Session,
 * change its DefaultView or rows, and rebind the grid. Only a delete writes to the database,
 * through the adapter's Update.
 */
namespace medicos
{
	using Elrevia.Delphi;
	using System;
	using System.Data;
	using System.Globalization;
	using System.Text;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FirebirdSql.Data.FirebirdClient;
	
	
	/// <summary>
	/// Doctor list. The DataSet filled on the first request lives in Session, and every later event
	/// works on that copy rather than querying again, unless the session has lost it.
	/// </summary>
	[TUnitName("medicos")]
	public class TFrmMedico : System.Web.UI.Page
	{		
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		
		protected System.Web.UI.WebControls.Button Button1;
		
		protected FirebirdSql.Data.FirebirdClient.FbConnection conn;
		
		protected FirebirdSql.Data.FirebirdClient.FbDataAdapter FbDataAdapter1;
		
		protected FirebirdSql.Data.FirebirdClient.FbCommand FbCommand1;
		
		protected FirebirdSql.Data.FirebirdClient.FbCommand cmdEspecialidade;
		
		protected System.Web.UI.WebControls.TextBox txtNome;
		
		protected System.Web.UI.WebControls.DropDownList dropEspecialidade;
		
		protected System.Web.UI.WebControls.Button Button2;
		
		/// <summary>
		/// COD_MEDICO is the table's primary key, which lets the delete handler find a row with
		/// Rows.Find.
		/// </summary>
		protected System.Data.DataSet dsMedico;
		
		protected System.Data.DataTable Table;
		
		protected System.Data.DataColumn COD_MEDICO;
		
		protected System.Data.DataColumn NOME;
		
		protected System.Data.DataColumn ESPECIALIDADE;
		
		protected System.Data.DataColumn COD_ESPECIALIDADE;
		
		protected FirebirdSql.Data.FirebirdClient.FbCommand FbCommand2;
		
		/// <summary>
		/// It dereferences controls declared in markup, so it runs from OnInit. The delete
		/// parameter reads each deleted row's Original COD_MEDICO, because a deleted row has no
		/// Current version.
		/// </summary>
		private void InitializeComponent()
		{
			System.Configuration.AppSettingsReader configurationAppSettings = new System.Configuration.AppSettingsReader();
			this.conn = new FirebirdSql.Data.FirebirdClient.FbConnection();
			this.FbDataAdapter1 = new FirebirdSql.Data.FirebirdClient.FbDataAdapter();
			this.FbCommand2 = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.FbCommand1 = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.cmdEspecialidade = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.dsMedico = new System.Data.DataSet();
			this.Table = new System.Data.DataTable();
			this.COD_MEDICO = new System.Data.DataColumn();
			this.NOME = new System.Data.DataColumn();
			this.ESPECIALIDADE = new System.Data.DataColumn();
			this.COD_ESPECIALIDADE = new System.Data.DataColumn();
			((System.ComponentModel.ISupportInitialize)(this.dsMedico)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Table)).BeginInit();
			this.dropEspecialidade.SelectedIndexChanged += new System.EventHandler(this.dropEspecialidade_SelectedIndexChanged);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.DataGrid1_SortCommand);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.conn.ConnectionString = ((string)(configurationAppSettings.GetValue("conn.ConnectionString", typeof(string))));
			this.FbDataAdapter1.DeleteCommand = this.FbCommand2;
			this.FbDataAdapter1.SelectCommand = this.FbCommand1;
			this.FbDataAdapter1.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
						new System.Data.Common.DataTableMapping("Table", "Table", new System.Data.Common.DataColumnMapping[] {
									new System.Data.Common.DataColumnMapping("COD_MEDICO", "COD_MEDICO"),
									new System.Data.Common.DataColumnMapping("NOME", "NOME"),
									new System.Data.Common.DataColumnMapping("ESPECIALIDADE", "ESPECIALIDADE"),
									new System.Data.Common.DataColumnMapping("COD_ESPECIALIDADE", "COD_ESPECIALIDADE")})});
			this.FbCommand2.CommandText = "delete from MEDICO where COD_MEDICO = @COD_MEDICO";
			this.FbCommand2.Connection = this.conn;
			this.FbCommand2.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@COD_MEDICO", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 0, System.Data.ParameterDirection.Input, false, ((byte)(0)), ((byte)(0)), "COD_MEDICO", System.Data.DataRowVersion.Original, null));
			this.FbCommand1.CommandText = "select M.COD_MEDICO, M.NOME,  E.DESCRICAO AS ESPECIALIDADE,\r\nM.COD_ESPECIALIDADE\r\n" +
			"from MEDICO M\r\nINNER JOIN ESPECIALIDADE E ON E.COD_ESPECIALIDADE = M.COD_ESPECIA" +
			"LIDADE\r\norder by M.NOME";
			this.FbCommand1.Connection = this.conn;
			this.cmdEspecialidade.CommandText = "select COD_ESPECIALIDADE, DESCRICAO FROM ESPECIALIDADE ORDER BY DESCRICAO";
			this.cmdEspecialidade.Connection = this.conn;
			this.dsMedico.DataSetName = "dsMedico";
			this.dsMedico.Locale = new System.Globalization.CultureInfo("pt-BR");
			this.dsMedico.Namespace = "http://www.tempuri.org/dsMedico.xsd";
			this.dsMedico.Tables.AddRange(new System.Data.DataTable[] {
						this.Table});
			this.Table.Columns.AddRange(new System.Data.DataColumn[] {
						this.COD_MEDICO,
						this.NOME,
						this.ESPECIALIDADE,
						this.COD_ESPECIALIDADE});
			this.Table.Constraints.AddRange(new System.Data.Constraint[] {
						new System.Data.UniqueConstraint("Constraint1", new string[] {
									"COD_MEDICO"}, true)});
			this.Table.PrimaryKey = new System.Data.DataColumn[] {
						this.COD_MEDICO};
			this.Table.TableName = "Table";
			this.COD_MEDICO.AllowDBNull = false;
			this.COD_MEDICO.ColumnName = "COD_MEDICO";
			this.COD_MEDICO.DataType = typeof(int);
			this.NOME.AllowDBNull = false;
			this.NOME.ColumnName = "NOME";
			this.NOME.MaxLength = 50;
			this.ESPECIALIDADE.AllowDBNull = false;
			this.ESPECIALIDADE.ColumnName = "ESPECIALIDADE";
			this.ESPECIALIDADE.MaxLength = 50;
			this.COD_ESPECIALIDADE.AllowDBNull = false;
			this.COD_ESPECIALIDADE.ColumnName = "COD_ESPECIALIDADE";
			this.COD_ESPECIALIDADE.DataType = typeof(int);
			this.Load += new System.EventHandler(this.Page_Load);
			((System.ComponentModel.ISupportInitialize)(this.dsMedico)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Table)).EndInit();
		}
		
		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Adding a doctor is done on another page; this page has no insert path.
			this.Response.Redirect("cadmedico.aspx");
		}
		
		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row is found by the COD_MEDICO that the grid kept for the clicked item, so it is
			// the doctor shown, whatever the sort, the filter or the DataSet now in Session; a doctor
			// already deleted (the same delete sent again) is not found and nothing is deleted.
			dsMedico = (System.Data.DataSet)(this.Session["dsMedico"]);
			// ItemIndex counts rows on the current page only, and DataKeys is indexed the same
			// way.
			object key = this.DataGrid1.DataKeys[e.Item.ItemIndex];
			dsMedico.Tables[0].Rows.Find(key)?.Delete();
			// Deleting the only row of the last page shows the page before it, not an empty one.
			if (this.DataGrid1.Items.Count == 1 && this.DataGrid1.CurrentPageIndex > 0)
				this.DataGrid1.CurrentPageIndex--;
			// Update runs FbCommand2 for each deleted row. It opens the closed connection itself
			// and closes it afterwards.
			this.FbDataAdapter1.Update(dsMedico);
			this.DataGrid1.DataSource = dsMedico.Tables[0].DefaultView;
			this.Session["dsMedico"] = dsMedico;
			this.DataGrid1.DataBind();
		}
		
		private void Button2_Click(object sender, System.EventArgs e)
		{
			this.FiltrarDataGrid();
		}
		
		private void dropEspecialidade_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.FiltrarDataGrid();
		}
		
		private void DataGrid1_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			dsMedico = (System.Data.DataSet)(this.Session["dsMedico"]);
			// The grid's sort expression is used as the view's Sort as-is; for example, "NOME"
			// sorts by name ascending.
			dsMedico.Tables[0].DefaultView.Sort = e.SortExpression;
			this.DataGrid1.DataSource = dsMedico.Tables[0].DefaultView;
			this.DataGrid1.DataBind();
		}
		
		private void DataGrid1_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data items hold LinkBtnDelete. Under Mono's System.Web, FindControl on the header
			// or pager item leaves their auto-named sort and page links unfindable on the next
			// postback, so those items are not searched.
			if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
				return;
			LinkButton lb = e.Item.FindControl("LinkBtnDelete") as LinkButton;
			// The browser's confirm returns false on Cancel, which stops the click from posting
			// back, so no delete event is raised.
			lb?.Attributes.Add("onclick", "return confirm(\"Tem certeza que deseja excluir o registro?\");");
		}
		
		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dsMedico = (System.Data.DataSet)(this.Session["dsMedico"]);
			// The page index is changed before rebinding so the bind shows the new page.
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			this.DataGrid1.DataSource = dsMedico.Tables[0].DefaultView;
			this.DataGrid1.DataBind();
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Loads on the first request. Postbacks rely on Session and on view state; one whose
			// session expired or whose site restarted reads the doctors again first.
			if (!this.IsPostBack)
			{
				// The connection is opened here so that Fill and ExecuteReader share it. The
				// finally block closes it even when a step throws.
				this.conn.Open();
				try
				{
					this.FbDataAdapter1.Fill(dsMedico);
					this.Session["dsMedico"] = dsMedico;
					this.DataGrid1.DataSource = dsMedico.Tables[0].DefaultView;
					this.DataGrid1.DataBind();
					// The reader is consumed by DataBind on the next line, while the connection is
					// still open.
					this.dropEspecialidade.DataSource = this.cmdEspecialidade.ExecuteReader();
					this.dropEspecialidade.DataBind();
					// "Todas" at index 0 is the no-filter choice; FiltrarDataGrid adds a specialty
					// clause only when SelectedIndex is above 0.
					this.dropEspecialidade.Items.Insert(0, new System.Web.UI.WebControls.ListItem("Todas", "0"));
					this.dropEspecialidade.SelectedIndex = 0;
				}
				finally
				{
					this.conn.Close();
				}
			}
			else if (this.Session["dsMedico"] == null)
			{
				// The grid is not rebound here; the postback's event handler reads this refilled
				// DataSet from Session and binds it.
				this.FbDataAdapter1.Fill(dsMedico);
				this.Session["dsMedico"] = dsMedico;
			}
		}
		
		protected override void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		internal void FiltrarDataGrid()
		{
			// "1=1" lets each clause begin with "and". For example, name "Ana" with specialty
			// value 3 gives "1=1  and NOME like 'Ana*'  and COD_ESPECIALIDADE = 3 ".
			StringBuilder filter = new StringBuilder("1=1 ");
			dsMedico = (System.Data.DataSet)(this.Session["dsMedico"]);
			if (this.txtNome.Text.Trim() != "")
			{
				// Quotes are doubled so a name like O'Neil becomes 'O''Neil*' inside the filter
				// literal.
				filter.AppendFormat(" and NOME like '{0}*' ", this.txtNome.Text.Replace("'", "''"));
			}
			if (this.dropEspecialidade.SelectedIndex > 0)
			{
				filter.AppendFormat(" and COD_ESPECIALIDADE = {0} ", this.dropEspecialidade.SelectedValue);
			}
			dsMedico.Tables[0].DefaultView.RowFilter = filter.ToString();
			// A new filter starts at the first page; the current one may lie past the filtered rows.
			this.DataGrid1.CurrentPageIndex = 0;
			this.DataGrid1.DataSource = dsMedico.Tables[0].DefaultView;
			this.DataGrid1.DataBind();
		}
		
		public TFrmMedico()
		{
		}
	}
	
	namespace Units
	{
	}
}
