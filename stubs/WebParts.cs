// Stand-in for the web part page: the web part classes that Mono's System.Web lacks, and SharePoint's on top of
// them. Parts are child controls of the page's web part manager; each zone renders its own parts in order.
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace System.Web.UI.WebControls.WebParts
{
    public class WebPartManager : Control, INamingContainer
    {
        public List<WebPartZoneBase> Zones = new List<WebPartZoneBase>();

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Context.Items[typeof(WebPartManager)] = this;
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }

        public void MoveWebPart(WebPart webPart, WebPartZoneBase zone, int zoneIndex)
        {
            CloseWebPart(webPart);
            zone.Parts.Insert(Math.Min(zoneIndex, zone.Parts.Count), webPart);
        }

        /// <summary>
        /// This stub only takes the part out of every zone; ASP.NET's manager also marks it closed
        /// and keeps it among its web parts.
        /// </summary>
        public void CloseWebPart(WebPart webPart)
        {
            foreach (WebPartZoneBase zone in Zones) zone.Parts.Remove(webPart);
        }
    }

    [ParseChildren(true)]
    public abstract class WebPartZoneBase : WebControl
    {
        internal List<WebPart> Parts = new List<WebPart>();

        protected WebPartZoneBase() : base(HtmlTextWriterTag.Div)
        {
        }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ZoneTemplate { get; set; }

        public List<WebPart> WebParts
        {
            get { return new List<WebPart>(Parts); }
        }

        // Each control of the template becomes a part of this zone, and a child of the page's manager.
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            WebPartManager manager = (WebPartManager)Context.Items[typeof(WebPartManager)];
            manager.Zones.Add(this);
            ZoneTemplate.InstantiateIn(this);
            Control[] controls = new Control[Controls.Count];
            Controls.CopyTo(controls, 0);
            foreach (Control control in controls)
            {
                if (control is LiteralControl) continue;
                WebPart part = control as WebPart ?? new GenericWebPart(control);
                manager.Controls.Add(part);
                Parts.Add(part);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (WebPart part in Parts) part.RenderControl(writer);
        }
    }

    public class GenericWebPart : WebPart
    {
        internal GenericWebPart(Control control)
        {
            ID = "gwp" + control.ID;
            ((Control)this).Controls.Add(control);
        }

        public override ContentDirection Direction
        {
            get { return ContentDirection.NotSet; }
        }
    }
}

namespace Microsoft.SharePoint.WebPartPages
{
    public class WebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
        public bool SuppressWebPartChrome;

        public WebPartManager WebPartManager
        {
            get { return Parent as WebPartManager; }
        }

        public WebPartZoneBase Zone
        {
            get { return WebPartManager.Zones.Find(delegate(WebPartZoneBase zone) { return zone.Parts.Contains(this); }); }
        }

        public string ZoneID
        {
            get { return Zone.ID; }
        }

        public override ContentDirection Direction
        {
            get { return ContentDirection.NotSet; }
        }

        internal void Delete()
        {
            OnDeleting(EventArgs.Empty);
        }
    }

    public class WebPartZone : WebPartZoneBase
    {
    }

    public class SPWebPartManager : WebPartManager
    {
    }

    public class SPLimitedWebPartManager
    {
        public List<System.Web.UI.WebControls.WebParts.WebPart> WebParts = new List<System.Web.UI.WebControls.WebParts.WebPart>();

        internal SPLimitedWebPartManager(WebPartManager manager)
        {
            foreach (WebPartZoneBase zone in manager.Zones) WebParts.AddRange(zone.WebParts);
        }

        // As ASP.NET does, the part leaves its zone and is told it is deleted.
        public void DeleteWebPart(System.Web.UI.WebControls.WebParts.WebPart webPart)
        {
            // Only this request's controls change here; SharePoint also removes the part from the
            // stored page.
            WebParts.Remove(webPart);
            ((WebPartManager)webPart.Parent).CloseWebPart(webPart);
            WebPart part = webPart as WebPart;
            if (part != null) part.Delete();
        }
    }
}
