// Stand-in for SharePoint's object model, the host that loads this project: only the members that the project
// and its example host call, working on the stand-in's own objects. The user may edit only while elevated.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.WebPartPages;

namespace Microsoft.SharePoint
{
    public static class SPSecurity
    {
        public static bool Elevated;

        /// <summary>
        /// Elevation here is only a static flag that SPSite objects built while code runs copy;
        /// SharePoint instead runs code under the application pool's identity.
        /// </summary>
        public static void RunWithElevatedPrivileges(Action code)
        {
            Elevated = true;
            code();
            Elevated = false;
        }
    }

    public class SPContext
    {
        public static SPContext Current;
        public SPSite Site;
        public SPWeb Web;
    }

    public class SPSite : IDisposable
    {
        public Guid ID;
        public bool AllowUnsafeUpdates;
        public bool Elevated = SPSecurity.Elevated;
        public static List<SPWeb> Webs = new List<SPWeb>();

        public SPSite(Guid id)
        {
            ID = id;
        }

        public SPWeb OpenWeb(Guid id)
        {
            SPWeb found = Webs.Find(delegate(SPWeb web) { return web.ID == id; });
            found.Site = this;
            return found;
        }

        /// <summary>
        /// Disposing does nothing in this stub, whereas SharePoint's SPSite frees its underlying
        /// resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SPWeb : IDisposable
    {
        public Guid ID = Guid.NewGuid();
        public bool AllowUnsafeUpdates;
        public Dictionary<Guid, SPList> Lists = new Dictionary<Guid, SPList>();
        public SPSite Site;

        /// <summary>
        /// This stub only finds the page being served, and only from an elevated site; SharePoint
        /// opens any page in the web by its URL.
        /// </summary>
        public SPLimitedWebPartManager GetLimitedWebPartManager(string url, PersonalizationScope scope)
        {
            if (!Site.Elevated) throw new UnauthorizedAccessException();
            HttpContext context = HttpContext.Current;
            WebPartManager manager = (WebPartManager)context.Items[typeof(WebPartManager)];
            if (manager == null || url != context.Request.Url.ToString())
                throw new ArgumentException(string.Format("No web part page at {0}.", url));
            return new SPLimitedWebPartManager(manager);
        }

        /// <summary>
        /// Saves nothing here, unlike SharePoint, which writes the web's changed properties to its
        /// database.
        /// </summary>
        public void Update()
        {
        }

        public void Dispose()
        {
        }
    }

    public class SPList
    {
        public Guid ID = Guid.NewGuid();
        public string Title;
        public List<SPListItem> Items = new List<SPListItem>();
    }

    public class SPListItem
    {
        public string Name;
        public SPFile File = new SPFile();
        public List<SPField> Fields = new List<SPField>();
        public Dictionary<Guid, object> Values = new Dictionary<Guid, object>();
        private Dictionary<Guid, object> changes = new Dictionary<Guid, object>();

        public object this[Guid fieldId]
        {
            set { changes[fieldId] = value; }
        }

        public void Update()
        {
            foreach (KeyValuePair<Guid, object> change in changes) Values[change.Key] = change.Value;
            changes.Clear();
        }
    }

    public class SPField
    {
        public Guid Id = Guid.NewGuid();
        public string TypeAsString;
    }

    public class SPFile
    {
        public enum SPCheckOutStatus
        {
            None,
            LongTerm
        }

        public SPCheckOutStatus CheckOutStatus;
        public string CheckInComment;
        public string PublishComment;

        public void CheckOut()
        {
            CheckOutStatus = SPCheckOutStatus.LongTerm;
        }

        public void CheckIn(string comment)
        {
            if (CheckOutStatus == SPCheckOutStatus.None) throw new InvalidOperationException("The file is not checked out.");
            CheckOutStatus = SPCheckOutStatus.None;
            CheckInComment = comment;
        }

        public void Publish(string comment)
        {
            PublishComment = comment;
        }
    }
}

namespace Microsoft.SharePoint.Publishing
{
    public static class PublishingWeb
    {
        // A publishing web is one with a list titled "Pages".
        public static bool IsPublishingWeb(SPWeb web)
        {
            return GetPagesListId(web) != Guid.Empty;
        }

        public static Guid GetPagesListId(SPWeb web)
        {
            foreach (SPList list in web.Lists.Values)
            {
                if (list.Title == "Pages") return list.ID;
            }
            return Guid.Empty;
        }
    }
}
