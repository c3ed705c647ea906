// The fields of the controls declared in mapping_terminal.aspx.
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Setting_mapping_terminal
{
    protected DropDownList ddlproductlevel;
    protected Button btnshowdata;
    protected GridView gv_setting;
    protected HtmlTable tableadddata;
    protected TextBox tbaddcomputerid;
    protected TextBox tbaddterminalcode;
    protected Button btnadddata;
}
