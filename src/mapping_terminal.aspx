<%@ Page Language="C#" AutoEventWireup="true" Inherits="Setting_mapping_terminal" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Mapping terminal</title>
    <script type="text/javascript">
        function ConfirmDelete() {
            var field = document.createElement("INPUT");
            field.type = "hidden";
            field.name = "confirm_value_delete";
            field.value = confirm("Do you want to delete this mapping?") ? "Yes" : "No";
            document.forms[0].appendChild(field);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        Product level:
        <asp:DropDownList ID="ddlproductlevel" runat="server" />
        <asp:Button ID="btnshowdata" runat="server" Text="Show" OnClick="btnshowdata_Click" />
        <asp:GridView ID="gv_setting" runat="server" AutoGenerateColumns="false"
            OnRowCreated="OnRowCreated" OnRowEditing="OnRowEditing" OnRowDeleting="OnRowDeleting">
            <Columns>
                <asp:BoundField DataField="ComputerID" HeaderText="ComputerID" />
                <asp:BoundField DataField="TerminalCode" HeaderText="TerminalCode" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="editsetting" runat="server" CommandName="Edit" Text="Edit" />
                        <asp:LinkButton ID="deletesetting" runat="server" CommandName="Delete" Text="Delete" OnClientClick="ConfirmDelete()" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:LinkButton ID="updatesetting" runat="server" Text="Update" OnClick="OnUpdate" />
                        <asp:LinkButton ID="canclesetting" runat="server" Text="Cancel" OnClick="canclesetting_Click" />
                    </EditItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <table id="tableadddata" runat="server" style="display:none">
            <tr>
                <td>ComputerID <asp:TextBox ID="tbaddcomputerid" runat="server" /></td>
                <td>TerminalCode <asp:TextBox ID="tbaddterminalcode" runat="server" /></td>
                <td><asp:Button ID="btnadddata" runat="server" Text="Add" OnClick="btnadddata_Click" /></td>
            </tr>
        </table>
    </form>
</body>
</html>
