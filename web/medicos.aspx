<%@ Page Language="C#" MasterPageFile="~/MasterPage1.master" Inherits="medicos.TFrmMedico" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<h1>Médicos</h1>
<p>
Nome: <asp:TextBox id="txtNome" runat="server" MaxLength="50" />
Especialidade: <asp:DropDownList id="dropEspecialidade" runat="server" AutoPostBack="True" DataTextField="DESCRICAO" DataValueField="COD_ESPECIALIDADE" />
<asp:Button id="Button2" runat="server" Text="Filtrar" />
<asp:Button id="Button1" runat="server" Text="Novo" />
</p>
<asp:DataGrid id="DataGrid1" runat="server" DataKeyField="COD_MEDICO" AutoGenerateColumns="False" AllowSorting="True" AllowPaging="True" PageSize="10">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:HyperLinkColumn HeaderText="Nome" DataTextField="NOME" DataNavigateUrlField="COD_MEDICO" DataNavigateUrlFormatString="cadmedico.aspx?cod={0}" SortExpression="NOME" />
<asp:BoundColumn HeaderText="Especialidade" DataField="ESPECIALIDADE" SortExpression="ESPECIALIDADE" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkBtnDelete" runat="server" CommandName="Delete" CausesValidation="False">Excluir</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Content>
