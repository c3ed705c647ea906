/*
 * Maintains the ralrilio_mappingterminal rows, each pairing a ComputerID with a TerminalCode, for
 * the product level chosen in a dropdown. The first request opens a connection and fills the
 * dropdown with productlevel rows where Deleted=0. BindTable queries the selected level, keeps the
 * result in ViewState and binds the grid from it. Add, update and delete each open a connection,
 * run their SQL and then reload through BindTable. Editing stores the row's original ComputerID in
 * Session, and OnUpdate uses it to find the row to change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;
using POSMySQL;
using POSMySQL.POSControl;

public partial class Setting_mapping_terminal : System.Web.UI.Page
{
    /// <summary>
    /// Handlers replace this connection with a new one, and Page_Unload closes whichever connection
    /// is current at the end of the request.
    /// </summary>
    private MySqlConnection objCon = new MySqlConnection();
    private CDBUtil objDB = new CDBUtil();


    protected void Page_Load(object sender, EventArgs e)
    {
        // The dropdown is bound only on the first request, because rebinding it on a postback
        // would reset the product level the user selected.
        if (!IsPostBack)
        {
            try
            {
                this.objCon = objDB.EstablishConnection();
                BindProductLevel();
            }
            catch (Exception)
            {
                // If the connection fails, the add controls are disabled so that no insert can be
                // attempted on this page view.
                tbaddcomputerid.Enabled = false;
                tbaddterminalcode.Enabled = false;
                btnadddata.Enabled = false;
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('connect database failed.')</SCRIPT>");
            }
        }
    }

    public void BindProductLevel()
        {
            DataTable table = objDB.List("SELECT * FROM productlevel WHERE Deleted=0;", this.objCon);
            this.ddlproductlevel.DataTextField = "ProductLevelName";
            this.ddlproductlevel.DataValueField = "ProductLevelID";
            this.ddlproductlevel.DataSource = table;
            this.ddlproductlevel.DataBind();
        }

    public void BindTable()
    {
        try
        {
            // A handler that has already opened objCon closes it before it is replaced.
            objCon.Close();
            this.objCon = objDB.EstablishConnection();
            // The selected ProductLevelID is converted to int before it is joined into the SQL, so
            // a non-numeric value throws and reaches the catch below.
            DataTable dt = objDB.List("SELECT * FROM ralrilio_mappingterminal WHERE ProductLevelID=" + Convert.ToInt32(ddlproductlevel.SelectedValue) + ";", objCon);
            tableadddata.Attributes.Add("style", "display:normal");
            // The table is cached in ViewState so that BindGrid can rebind for edit and cancel
            // without another query.
            ViewState["settingtable"] = dt;            
            BindGrid();
            
        }
        catch (Exception)
        {
            Response.Write("Data table not found.");
        }
    }

    protected void BindGrid()
    {
        gv_setting.DataSource = ViewState["settingtable"];
        gv_setting.DataBind();
    }


    ///////////////////////// Handle gv_setting's events

    protected void OnRowCreated(object sender, GridViewRowEventArgs e)
    {
        // Only the row being edited is inspected. nCol tracks the column, so each TextBox cell
        // gets an id built from its header text; for example, "Terminal Code" gives
        // "txtTerminalCode".
        if (gv_setting.EditIndex == e.Row.RowIndex)
        {
            int nCol = 0;
            TextBox txtnewvalue;

            foreach (TableCell cell in e.Row.Cells)
            {
                if (cell.Controls.Count > 0)
                {
                    if (cell.Controls[0] is TextBox)
                    {
                        // Create a TextBox control for the new id.
                        txtnewvalue = new TextBox();
                        txtnewvalue.ID = "txt" + gv_setting.HeaderRow.Cells[nCol].Text.Replace(" ", "");
                    }
                    else
                    {
                        // Find prefix control in the cell.
                        Control control = cell.FindControl("updatesetting");
                    }

                }

                nCol += 1;

            }
        }
    }

    protected void OnRowEditing(object sender, GridViewEditEventArgs e)
    {
        Session["mapping_terminal_updatecomputerid"] = null;
        gv_setting.EditIndex = e.NewEditIndex;
        // The row is still in display mode here, so cell 0 holds the ComputerID as plain text
        // before BindGrid switches the row to edit mode.
        string computerid = gv_setting.Rows[e.NewEditIndex].Cells[0].Text;
        Session["mapping_terminal_updatecomputerid"] = computerid;
        BindGrid();

    }

    protected void OnAdd()
    {
        try
        {
            objCon = objDB.EstablishConnection();
            // Both boxes must be filled. The ComputerID is parsed with Convert.ToInt32, so an
            // input such as "12a" throws and shows "Add data failed." with both boxes cleared.
            if (tbaddcomputerid.Text.Length != 0 && tbaddterminalcode.Text.Length != 0)
            {
                objDB.sqlExecute("INSERT INTO ralrilio_mappingterminal (ProductLevelID, ComputerID, TerminalCode) VALUES (" + Convert.ToInt32(ddlproductlevel.SelectedValue) + ", " + Convert.ToInt32(tbaddcomputerid.Text) + ",'" + MySqlHelper.EscapeString(tbaddterminalcode.Text) + "');", objCon);
                tbaddcomputerid.Text = "";
                tbaddterminalcode.Text = "";
                BindTable();
            }
            else {
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Please insert data.')</SCRIPT>");
            }
        }
        catch (Exception)
        {
            Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Add data failed.')</SCRIPT>");
            tbaddcomputerid.Text = "";
            tbaddterminalcode.Text = "";

        }
    }

    protected void OnUpdate(Object sender, EventArgs e)
    {
        // The sender is the update LinkButton inside the edited row, and its NamingContainer is
        // that GridViewRow.
        GridViewRow row = (GridViewRow)(((LinkButton)sender).NamingContainer);
        try
        {
           
            // In edit mode each bound cell holds a TextBox as its first control: cell 0 is
            // ComputerID and cell 1 is TerminalCode.
            string computerid = ((TextBox)row.Cells[0].Controls[0]).Text;
            string terminalcode = ((TextBox)row.Cells[1].Controls[0]).Text;
            if (computerid.Length > 0 && terminalcode.Length > 0)
            {
                     objCon = objDB.EstablishConnection();
                    // The WHERE clause uses the ComputerID saved in OnRowEditing, so editing
                    // ComputerID from 5 to 7 changes the row that had 5.
                    objDB.sqlExecute("UPDATE ralrilio_mappingterminal SET ComputerID=" + Convert.ToInt32(computerid) + ", TerminalCode='" + MySqlHelper.EscapeString(terminalcode) + "' WHERE ProductLevelID=" + Convert.ToInt32(ddlproductlevel.SelectedValue) + " AND ComputerID=" + Convert.ToInt32(Session["mapping_terminal_updatecomputerid"]) + ";", objCon);
                    Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Update data complete.')</SCRIPT>");
                    // Edit mode is cleared before BindTable so the reloaded grid shows every row
                    // in display mode.
                    gv_setting.EditIndex = -1;
                    BindTable();
            }
            else
            {
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Please insert data.')</SCRIPT>");
            
            }
        }
        catch (Exception)
        {
            Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Update data failed.')</SCRIPT>");

        }

    }

    public void OnCancel()
    {
        gv_setting.EditIndex = -1;
        BindGrid();
    }

    protected void OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The row is deleted only when the form field confirm_value_delete arrives with the exact
        // value "Yes".
        string confirmValue = Request.Form["confirm_value_delete"];
        if (confirmValue == "Yes")
        {
            gv_setting.EditIndex = -1;

            // The ComputerID is read from the displayed grid row before BindTable rebinds the
            // grid.
            string computerid = gv_setting.Rows[e.RowIndex].Cells[0].Text;
            try
            {
                this.objCon = objDB.EstablishConnection();
                objDB.sqlExecute("DELETE FROM ralrilio_mappingterminal WHERE ProductLevelID=" + Convert.ToInt32(ddlproductlevel.SelectedValue) + " AND ComputerID=" + Convert.ToInt32(computerid) + ";", objCon);
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Delete complete.')</SCRIPT>");
                BindTable();

            }
            catch (Exception)
            {
                Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('Delete data failed.')</SCRIPT>");
            }

        }
        else
        {
            Response.Write("<SCRIPT LANGUAGE='JAVASCRIPT'>alert('You are canceled.')</SCRIPT>");
        }
    }



    protected void canclesetting_Click(object sender, EventArgs e)
    {
        OnCancel();
    }

    protected void btnadddata_Click(object sender, EventArgs e)
    {
        OnAdd();
    }


    protected void btnshowdata_Click(object sender, EventArgs e)
    {
              BindTable();
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        // This closes the connection that the last handler opened during the request.
        objCon.Close();
    }


  
}
