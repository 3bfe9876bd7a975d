// Example host: stands in for IIS and SharePoint. It runs ASP.NET in this process with the checkout root as the
// application, gives it a SharePoint site, and serves each page path named on the command line.
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Microsoft.SharePoint;

namespace Catalyst.SharePoint.WebPartPageManager.Example
{
    public class ExampleHost : MarshalByRefObject
    {
        private SPList pages = new SPList();

        public static void Main(string[] args)
        {
            string root = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "..");
            ExampleHost host = (ExampleHost)ApplicationHost.CreateApplicationHost(typeof(ExampleHost), "/", root);
            foreach (string page in args) host.Serve(page);
        }

        // A publishing web whose list "Pages" holds an item for each page in example/.
        public ExampleHost()
        {
            SPContext.Current = new SPContext();
            SPContext.Current.Site = new SPSite(Guid.NewGuid());
            SPContext.Current.Web = new SPWeb();
            SPSite.Webs.Add(SPContext.Current.Web);
            SPContext.Current.Web.Lists.Add(pages.ID, pages);
            pages.Title = "Pages";
            foreach (string file in Directory.GetFiles(HttpRuntime.AppDomainAppPath + "example", "*.aspx"))
            {
                SPListItem item = new SPListItem();
                item.Name = Path.GetFileName(file);
                foreach (string type in new string[] { "Text", "HTML", "Image" })
                {
                    SPField field = new SPField();
                    field.TypeAsString = type;
                    item.Fields.Add(field);
                    item.Values[field.Id] = string.Format("{0} of {1}", type, item.Name);
                }
                pages.Items.Add(item);
            }
        }

        public void Serve(string page)
        {
            HttpRuntime.ProcessRequest(new PageRequest(page, Console.Out));
            Console.WriteLine();
            foreach (SPListItem item in pages.Items)
            {
                Console.Write(item.Name + ":");
                foreach (SPField field in item.Fields) Console.Write(" {0}={1};", field.TypeAsString, item.Values[field.Id]);
                Console.WriteLine(" {0}; checked in: {1}; published: {2}", item.File.CheckOutStatus, item.File.CheckInComment, item.File.PublishComment);
            }
        }

        // Serves a page in a folder by its whole path.
        private class PageRequest : SimpleWorkerRequest
        {
            private string path;

            public PageRequest(string page, TextWriter output) : base(page, "", output)
            {
                path = "/" + page;
            }

            public override string GetUriPath()
            {
                return path;
            }

            public override string GetFilePath()
            {
                return path;
            }

            public override string GetPathInfo()
            {
                return "";
            }
        }
    }
}
