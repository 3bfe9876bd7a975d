/*
 * Hides every web part zone except the one holding this part. It also registers startup script
 * that widens that zone's table cell to full width and hides its sibling cells. The part itself
 * shows no chrome, is minimized and moves to the end of its zone. Deleting the part makes all
 * zones visible again.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint;

namespace Catalyst.SharePoint.WebPartPageManager.WebParts
{
    public class ZoneExpander : Microsoft.SharePoint.WebPartPages.WebPart
    {

        protected override void OnLoad(EventArgs e)
        {
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                try
                {
                    foreach (WebPartZoneBase zone in WebPartManager.Zones)
                    {
                        // Each zone is matched by comparing its ID with this part's ZoneID.
                        if (zone.ID != this.ZoneID)
                            zone.Visible = false;
                        else
                        {
                            // The guard registers the script once per page, even when more than
                            // one instance runs.
                            if (!Page.ClientScript.IsStartupScriptRegistered("ZoneExpander"))
                                Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "ZoneExpander", GetJavaScript(), true);
                        }
                    }
                    SuppressWebPartChrome = true;
                    this.ChromeType = PartChromeType.None;
                    this.ChromeState = PartChromeState.Minimized;
                    // An index of int.MaxValue places this part after every other part in its
                    // zone.
                    WebPartManager.MoveWebPart(this, Zone, int.MaxValue);
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("Web Part Page Manager - Zone Hider", ex.ToString());
                }
            });
        }

        protected override void OnDeleting(EventArgs e)
        {
            // Reverses the hiding done in OnLoad before the part is removed.
            foreach (WebPartZoneBase zone in WebPartManager.Zones) zone.Visible = true;
        }

        private string GetJavaScript()
        {
            StringBuilder sbScript = new StringBuilder();
            // Climbs exactly ten parent nodes from this part's client element to reach the zone's
            // table cell, so this depends on the exact nesting of the rendered markup.
            sbScript.AppendFormat("var cell = document.getElementById('{0}').parentNode.parentNode.parentNode.parentNode.parentNode.parentNode.parentNode.parentNode.parentNode.parentNode;", this.ClientID);
            sbScript.Append("for (var n = 0; n < cell.parentNode.childNodes.length; n++)");
            sbScript.Append("{");
            // Every cell in the row, the target included, is collapsed and hidden here; the two
            // lines after the loop then restore the target cell.
            sbScript.Append("cell.parentNode.childNodes[n].style.width = '0%';");
            sbScript.Append("cell.parentNode.childNodes[n].style.display = 'none';");
            sbScript.Append("}");
            sbScript.Append("cell.style.width = '100%';");
            sbScript.Append("cell.style.display = 'block';");
            return sbScript.ToString();
        }

    }
}
