<%@ Page Language="C#" MasterPageFile="~/MasterPage1.master" Inherits="cadmedico.TFrmCadMedico" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<h1>Cadastro de médico</h1>
<p>Nome: <asp:TextBox id="txtNome" runat="server" MaxLength="50" /></p>
<p>CRM: <asp:TextBox id="txtCRM" runat="server" MaxLength="10" /></p>
<p>Sexo: <asp:DropDownList id="dropSexo" runat="server">
<asp:ListItem Value="M">Masculino</asp:ListItem>
<asp:ListItem Value="F">Feminino</asp:ListItem>
</asp:DropDownList></p>
<p>Especialidade: <asp:DropDownList id="dropEspecialidade" runat="server" DataTextField="DESCRICAO" DataValueField="COD_ESPECIALIDADE" /></p>
<asp:Button id="btnSalvar" runat="server" Text="Salvar" />
</asp:Content>
