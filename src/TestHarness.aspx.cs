/*
 * Code-behind for a page with one server form and a Page_Load that does nothing.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Catalyst.SharePoint.WebPartPageManager
{
    public class TestHarness : Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
