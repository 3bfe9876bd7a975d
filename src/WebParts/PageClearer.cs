/*
 * On every load, and under elevated privileges, removes every shared web part from the current
 * page. On a publishing site it then finds the Pages list item with the same file name, empties
 * its HTML and Image fields, checks it in and publishes it. Any error is written to the Windows
 * event log instead of reaching the page.
 */
using System;
using System.Diagnostics;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Publishing;
using Microsoft.SharePoint.WebPartPages;

namespace Catalyst.SharePoint.WebPartPageManager.WebParts
{
    public class PageClearer : WebPart
    {
        protected override void OnLoad(EventArgs e)
        {
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                try
                {
                    // The site and web are opened again by ID inside the elevated delegate, so
                    // they run under the elevated account; the SPContext objects keep the caller's
                    // identity.
                    using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                    {
                        site.AllowUnsafeUpdates = true;
                        using (SPWeb web = site.OpenWeb(SPContext.Current.Web.ID))
                        {
                            web.AllowUnsafeUpdates = true;
                            SPLimitedWebPartManager mgr = web.GetLimitedWebPartManager(Page.Request.Url.ToString(), System.Web.UI.WebControls.WebParts.PersonalizationScope.Shared);
                            // Loop from the last index down, because each delete shrinks the
                            // collection; counting up would skip every other part.
                            for (int x = (mgr.WebParts.Count - 1); x >= 0; x--)
                            {
                                mgr.DeleteWebPart(mgr.WebParts[x]);
                            }

                            if (PublishingWeb.IsPublishingWeb(web))
                            {
                                SPList spList = web.Lists[PublishingWeb.GetPagesListId(web)];
                                string spPage = Page.Request.Url.AbsolutePath;
                                // Keeps only the text after the last slash, e.g.
                                // "/sites/a/Pages/home.aspx" gives "home.aspx", which is then
                                // compared with item names.
                                spPage = spPage.Substring((spPage.LastIndexOf("/") + 1));
                                foreach (SPListItem item in spList.Items)
                                {
                                    if (spPage.Equals(item.Name))
                                    {
                                        // Checks out only when the file is not already checked
                                        // out; otherwise the existing checkout is used as it is.
                                        if (item.File.CheckOutStatus == SPFile.SPCheckOutStatus.None) item.File.CheckOut();

                                        foreach (SPField field in item.Fields)
                                        {
                                            // Only columns whose type name is exactly HTML or
                                            // Image are emptied; all other fields keep their
                                            // values.
                                            if (field.TypeAsString.Equals("HTML") || field.TypeAsString.Equals("Image"))
                                            {
                                                item[field.Id] = string.Empty;
                                            }
                                        }
                                        item.Update();
                                        item.File.CheckIn(string.Format("Checked in via Page Clearer on {0}.", System.DateTime.Now));
                                        item.File.Publish(string.Format("Published via Page Clearer on {0}.", System.DateTime.Now));
                                        // Stops after the first item whose name matches.
                                        break;
                                    }
                                }
                            }

                            web.Update();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are swallowed after logging, including one from a missing Pages
                    // list, so the page still renders.
                    EventLog.WriteEntry("Web Part Page Manager - Page Clearer", ex.ToString());
                }
            });
        }

    }
}
