/*
 * Closes web parts from inside a hosted control. It walks every zone of the page's
 * SPWebPartManager except the one with ID "Left". In each of those zones it closes every part
 * whose ID does not appear in this control's ClientID. Any error is shown in litError.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;

namespace Catalyst.SharePoint.WebPartPageManager
{
    public class ZoneHider : UserControl
    {
        protected HtmlInputHidden hidFakeAnchor;
        protected Literal litError;

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so an error from an earlier load is not shown again.
                litError.Text = string.Empty;
                // The manager is expected two levels up; if it is not there, the cast gives null,
                // the loop throws, and the catch shows the error.
                SPWebPartManager spWebPartManager = Parent.Parent as SPWebPartManager;
                foreach (WebPartZoneBase zone in spWebPartManager.Zones)
                {
                    if (zone.ID != "Left")
                    {
                        foreach (System.Web.UI.WebControls.WebParts.WebPart part in zone.WebParts)
                        {
                            // A substring test: any part whose ID occurs within this control's
                            // ClientID stays open.
                            if (!ClientID.Contains(part.ID))
                                spWebPartManager.CloseWebPart(part);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                litError.Text = ex.ToString();
            }
        }

}
}
