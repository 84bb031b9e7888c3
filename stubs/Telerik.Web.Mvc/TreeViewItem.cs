// Stand-in for Telerik Extensions for ASP.NET MVC, which no package registry serves here: only the
// tree node that DictController binds from a post and returns as JSON.
namespace Telerik.Web.Mvc.UI
{
    public class TreeViewItem
    {
        public string Text { get; set; }

        public string Value { get; set; }

        public bool LoadOnDemand { get; set; }

        public bool Enabled { get; set; }
    }
}
