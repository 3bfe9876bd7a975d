/*
 * Empties the page being requested. With elevated rights it deletes every shared web part on it.
 * On a publishing site it also blanks the HTML and Image fields of the Pages list item with the
 * same file name, then checks that item in and publishes it. Any exception is written into the
 * response instead of being thrown.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Publishing;
using Microsoft.SharePoint.WebPartPages;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Catalyst.SharePoint.WebPartPageManager.UserControls
{
    /// <summary>
    /// Clears all webparts from a page and wipes their values.
    /// </summary>
    public class PageClearer : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SPSecurity.RunWithElevatedPrivileges(delegate ()
            {
                try
                {
                    // Site and web are reopened by ID inside the elevated delegate because objects
                    // from SPContext keep the current user's rights; the using blocks dispose of
                    // both.
                    using (SPSite site = new SPSite(SPContext.Current.Site.ID))
                    using (SPWeb web = site.OpenWeb(SPContext.Current.Web.ID))
                    {
                        // Lets the deletes and item updates go through during a plain page request
                        // that has no form digest.
                        web.AllowUnsafeUpdates = true;
                        // The delete loop runs from the last index down because each delete
                        // shrinks the collection; with three parts it removes 2, 1, 0 and skips
                        // none.
                        SPLimitedWebPartManager webPartManager = web.GetLimitedWebPartManager(Request.Url.ToString(), PersonalizationScope.Shared);
                        //Delete all web parts.
                        for (int i = webPartManager.WebParts.Count - 1; i >= 0; i--)
                            webPartManager.DeleteWebPart(webPartManager.WebParts[i]);
                        //Clear the  values
                        if (PublishingWeb.IsPublishingWeb(web))
                        {
                            SPList pageList = web.Lists[PublishingWeb.GetPagesListId(web)];
                            string currentPage = Request.Url.AbsolutePath;
                            // Keeps only the file name, so /Pages/home.aspx becomes home.aspx,
                            // which is then matched against each item's Name.
                            currentPage = currentPage.Substring(currentPage.LastIndexOf("/") + 1);
                            foreach (SPListItem listItem in pageList.Items)
                            {
                                if (currentPage.Equals(listItem.Name))
                                {
                                    // A page that is already checked out is used as it is, so the
                                    // check-in below always has a checkout to close.
                                    if (listItem.File.CheckOutStatus == Microsoft.SharePoint.SPFile.SPCheckOutStatus.None)
                                        listItem.File.CheckOut();
                                    foreach (SPField field in listItem.Fields)
                                    {
                                        if (field.TypeAsString.Equals("HTML") || field.TypeAsString.Equals("Image"))
                                            listItem[field.Id] = string.Empty;
                                    }
                                    listItem.Update();
                                    listItem.File.CheckIn(string.Format("Checked in via Page Clearer on {0}.", DateTime.Now));
                                    listItem.File.Publish(string.Format("Published via Page Clearer on {0}.", DateTime.Now));
                                    // Only the first item with a matching name is cleared.
                                    break;
                                }
                            }
                        }
                        web.Update();
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            });
        }
    }
}
