/*
 * Lets a user add or edit one doctor row of the Firebird MEDICO table through a web form. On the
 * first request Page_Load fills the specialty list and, when a "cod" query value is given, loads
 * that doctor into the fields and keeps the DataSet in Session. The save click either builds a new
 * row or changes the loaded one, then the adapter writes it and the browser is sent to
 * medicos.aspx.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FirebirdSql.Data.FirebirdClient;
namespace cadmedico
{
	public class TFrmCadMedico : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtNome;
		protected System.Web.UI.WebControls.TextBox txtCRM;
		protected System.Web.UI.WebControls.DropDownList dropSexo;
		protected System.Web.UI.WebControls.DropDownList dropEspecialidade;
		protected System.Web.UI.WebControls.Button btnSalvar;
		protected FirebirdSql.Data.FirebirdClient.FbConnection conn;
		/// <summary>
		/// Carries the four MEDICO commands; on Update it runs the INSERT for added rows and the
		/// UPDATE for changed ones, keyed on the original COD_MEDICO.
		/// </summary>
		protected FirebirdSql.Data.FirebirdClient.FbDataAdapter FbDataAdapter1;
		protected FirebirdSql.Data.FirebirdClient.FbCommand FbCommand1;
		protected FirebirdSql.Data.FirebirdClient.FbCommand FbCommand2;
		protected FirebirdSql.Data.FirebirdClient.FbCommand FbCommand3;
		protected FirebirdSql.Data.FirebirdClient.FbCommand FbCommand4;
		protected FirebirdSql.Data.FirebirdClient.FbCommand cmdEspecialidade;
		protected System.Data.DataSet dsMedico;
		/// <summary>
		/// Mirrors MEDICO with COD_MEDICO as primary key and every column non-null, so a row still
		/// missing a form value is rejected when added.
		/// </summary>
		protected System.Data.DataTable Table;
		protected System.Data.DataColumn COD_MEDICO;
		protected System.Data.DataColumn NOME;
		protected System.Data.DataColumn COD_ESPECIALIDADE;
		protected System.Data.DataColumn CRM;
		protected System.Data.DataColumn SEXO;
		
		private void InitializeComponent()
		{
			System.Configuration.AppSettingsReader configurationAppSettings = new System.Configuration.AppSettingsReader();
			this.conn = new FirebirdSql.Data.FirebirdClient.FbConnection();
			this.FbDataAdapter1 = new FirebirdSql.Data.FirebirdClient.FbDataAdapter();
			this.FbCommand4 = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.FbCommand2 = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.FbCommand1 = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.FbCommand3 = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.cmdEspecialidade = new FirebirdSql.Data.FirebirdClient.FbCommand();
			this.dsMedico = new System.Data.DataSet();
			this.Table = new System.Data.DataTable();
			this.COD_MEDICO = new System.Data.DataColumn();
			this.NOME = new System.Data.DataColumn();
			this.COD_ESPECIALIDADE = new System.Data.DataColumn();
			this.CRM = new System.Data.DataColumn();
			this.SEXO = new System.Data.DataColumn();
			((System.ComponentModel.ISupportInitialize) (this.dsMedico)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.Table)).BeginInit();
			this.btnSalvar.Click += new System.EventHandler(this.btnSalvar_Click);
			// 
			// conn
			// 
			this.conn.ConnectionString = ((string) (configurationAppSettings.GetValue("conn.ConnectionString", typeof(string))));
			// 
			// FbDataAdapter1
			// 
			this.FbDataAdapter1.DeleteCommand = this.FbCommand4;
			this.FbDataAdapter1.InsertCommand = this.FbCommand2;
			this.FbDataAdapter1.SelectCommand = this.FbCommand1;
			this.FbDataAdapter1.UpdateCommand = this.FbCommand3;
			// 
			// FbCommand4
			// 
			this.FbCommand4.CommandText = "DELETE FROM MEDICO WHERE COD_MEDICO = @p1";
			this.FbCommand4.Connection = this.conn;
			this.FbCommand4.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p1", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "COD_MEDICO", System.Data.DataRowVersion.Original, null));
			this.FbCommand4.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p2", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "NOME", System.Data.DataRowVersion.Original, null));
			this.FbCommand4.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p3", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "COD_ESPECIALIDADE", System.Data.DataRowVersion.Original, null));
			this.FbCommand4.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p4", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 10, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "CRM", System.Data.DataRowVersion.Original, null));
			this.FbCommand4.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p5", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 1, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "SEXO", System.Data.DataRowVersion.Original, null));
			// 
			// FbCommand2
			// 
			this.FbCommand2.CommandText = "INSERT INTO MEDICO (COD_MEDICO,NOME,COD_ESPECIALIDADE,CRM,SEXO) VALUES (@p1,@p2,@p" +
				"3,@p4,@p5)";
			this.FbCommand2.Connection = this.conn;
			this.FbCommand2.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p1", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, "COD_MEDICO"));
			this.FbCommand2.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p2", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 50, "NOME"));
			this.FbCommand2.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p3", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, "COD_ESPECIALIDADE"));
			this.FbCommand2.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p4", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 10, "CRM"));
			this.FbCommand2.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p5", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 1, "SEXO"));
			// 
			// FbCommand1
			// 
			this.FbCommand1.CommandText = "select * from MEDICO where COD_MEDICO = @COD_MEDICO";
			this.FbCommand1.Connection = this.conn;
			this.FbCommand1.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@COD_MEDICO", FirebirdSql.Data.FirebirdClient.FbDbType.Integer));
			// 
			// FbCommand3
			// 
			this.FbCommand3.CommandText = @"UPDATE MEDICO SET COD_MEDICO = @p1,NOME = @p2,COD_ESPECIALIDADE = @p3,CRM = @p4,SEXO = @p5 WHERE COD_MEDICO = @p6";
			this.FbCommand3.Connection = this.conn;
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p1", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, "COD_MEDICO"));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p2", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 50, "NOME"));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p3", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, "COD_ESPECIALIDADE"));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p4", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 10, "CRM"));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p5", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 1, "SEXO"));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p6", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "COD_MEDICO", System.Data.DataRowVersion.Original, null));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p7", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "NOME", System.Data.DataRowVersion.Original, null));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p8", FirebirdSql.Data.FirebirdClient.FbDbType.Integer, 4, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "COD_ESPECIALIDADE", System.Data.DataRowVersion.Original, null));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p9", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 10, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "CRM", System.Data.DataRowVersion.Original, null));
			this.FbCommand3.Parameters.Add(new FirebirdSql.Data.FirebirdClient.FbParameter("@p10", FirebirdSql.Data.FirebirdClient.FbDbType.VarChar, 1, System.Data.ParameterDirection.Input, false, ((byte) (0)), ((byte) (0)), "SEXO", System.Data.DataRowVersion.Original, null));
			// 
			// cmdEspecialidade
			// 
			this.cmdEspecialidade.CommandText = "SELECT COD_ESPECIALIDADE, DESCRICAO FROM ESPECIALIDADE\r\nORDER BY DESCRICAO";
			this.cmdEspecialidade.Connection = this.conn;
			// 
			// dsMedico
			// 
			this.dsMedico.DataSetName = "dsMedico";
			this.dsMedico.Locale = new System.Globalization.CultureInfo("pt-BR");
			this.dsMedico.Namespace = "http://www.tempuri.org/dsMedico.xsd";
			this.dsMedico.Tables.AddRange(new System.Data.DataTable[] {
			this.Table});
			// 
			// Table
			// 
			this.Table.Columns.AddRange(new System.Data.DataColumn[] {
			this.COD_MEDICO,
			this.NOME,
			this.COD_ESPECIALIDADE,
			this.CRM,
			this.SEXO});
			this.Table.Constraints.AddRange(new System.Data.Constraint[] {
			new System.Data.UniqueConstraint("Constraint1", new string[] {
			"COD_MEDICO"}, true)});
			this.Table.PrimaryKey = new System.Data.DataColumn[] {
			this.COD_MEDICO};
			this.Table.TableName = "Table";
			// 
			// COD_MEDICO
			// 
			this.COD_MEDICO.AllowDBNull = false;
			this.COD_MEDICO.ColumnName = "COD_MEDICO";
			this.COD_MEDICO.DataType = typeof(int);
			this.COD_MEDICO.DefaultValue = ((byte) (0));
			// 
			// NOME
			// 
			this.NOME.AllowDBNull = false;
			this.NOME.ColumnName = "NOME";
			this.NOME.MaxLength = 50;
			// 
			// COD_ESPECIALIDADE
			// 
			this.COD_ESPECIALIDADE.AllowDBNull = false;
			this.COD_ESPECIALIDADE.ColumnName = "COD_ESPECIALIDADE";
			this.COD_ESPECIALIDADE.DataType = typeof(int);
			// 
			// CRM
			// 
			this.CRM.AllowDBNull = false;
			this.CRM.ColumnName = "CRM";
			this.CRM.MaxLength = 10;
			// 
			// SEXO
			// 
			this.SEXO.AllowDBNull = false;
			this.SEXO.ColumnName = "SEXO";
			this.SEXO.MaxLength = 1;
			this.Load += new System.EventHandler(this.Page_Load);
			((System.ComponentModel.ISupportInitialize) (this.dsMedico)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.Table)).EndInit();
		}
		
		private void btnSalvar_Click(object sender, System.EventArgs e)
		{
			System.Data.DataRow row;
			// Without a "cod" query value the form is creating a new doctor.
			if (Elrevia.Delphi.Units.System.CompareStrings(this.Request["cod"], null) == 0)
			{
				row = this.dsMedico.Tables[0].NewRow();
			}
			else
			{
				// The edit path reuses the DataSet kept in Session at load, so the row still
				// carries its original values, and the UPDATE's WHERE (@p6, Original version)
				// matches the loaded COD_MEDICO. When the session lost it, or has since loaded
				// another doctor's form, this doctor is read again.
				System.Data.DataSet kept = this.Session["dsCadMedico"] as System.Data.DataSet;
				// Compared as text, so a query value "7" matches a loaded COD_MEDICO of 7.
				if (kept != null && kept.Tables[0].Rows[0]["COD_MEDICO"].ToString() == this.Request["cod"])
					this.dsMedico = kept;
				else
				{
					this.FbDataAdapter1.SelectCommand.Parameters[0].Value = this.Request["cod"];
					this.FbDataAdapter1.Fill(this.dsMedico);
				}
				row = this.dsMedico.Tables[0].Rows[0];
			}
			row["NOME"] = this.txtNome.Text;
			row["CRM"] = this.txtCRM.Text;
			row["SEXO"] = this.dropSexo.SelectedValue;
			row["COD_ESPECIALIDADE"] = this.dropEspecialidade.SelectedValue;
			if (Elrevia.Delphi.Units.System.CompareStrings(this.Request["cod"], null) == 0)
			{
				// Added only after its fields are set, since adding it with NOME, CRM, SEXO or
				// COD_ESPECIALIDADE still null would break those non-null columns.
				this.dsMedico.Tables[0].Rows.Add(row);
			}
			this.FbDataAdapter1.Update(this.dsMedico);
			this.Response.Redirect("medicos.aspx");
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack)
			{
				this.conn.Open();
				try
				{
					// The reader needs conn open, and DataBind reads it through before the finally
					// block closes the connection.
					this.dropEspecialidade.DataSource = this.cmdEspecialidade.ExecuteReader();
					this.dropEspecialidade.DataBind();
					if (Elrevia.Delphi.Units.System.CompareStrings(this.Request["cod"], null) != 0)
					{
						this.FbDataAdapter1.SelectCommand.Parameters[0].Value = this.Request["cod"];
						this.FbDataAdapter1.Fill(this.dsMedico);
						// The filled DataSet is kept here for the save click, under a key of its
						// own: the doctors list keeps its DataSet under "dsMedico".
						this.Session["dsCadMedico"] = this.dsMedico;
						this.txtNome.Text = this.dsMedico.Tables[0].Rows[0]["NOME"].ToString();
						this.txtCRM.Text = this.dsMedico.Tables[0].Rows[0]["CRM"].ToString();
						this.dropSexo.SelectedValue = this.dsMedico.Tables[0].Rows[0]["SEXO"].ToString();
						this.dropEspecialidade.SelectedValue = this.dsMedico.Tables[0].Rows[0]["COD_ESPECIALIDADE"].ToString();
					}
				}
				finally
				{
					this.conn.Close();
				}
			}
		}
		
		protected override void OnInit(System.EventArgs e)
		{
			// Runs before base.OnInit so the Load and click handlers are attached before those
			// events are raised.
			this.InitializeComponent();
			base.OnInit(e);
		}
	}
}
