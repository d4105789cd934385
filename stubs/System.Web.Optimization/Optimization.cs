// Stand-in for System.Web.Optimization (Microsoft.AspNet.Web.Optimization, not served here):
// only the members BundleConfig and the views call. Files are not bundled nor minified; Render
// writes one tag per existing file of each bundle, in include order.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class Bundle
    {
        public string Path { get; private set; }
        internal readonly List<string> Files = new List<string>();

        public Bundle(string virtualPath)
        {
            Path = virtualPath;
        }

        public Bundle Include(params string[] virtualPaths)
        {
            Files.AddRange(virtualPaths);
            return this;
        }

        // Each included path resolved against the files under the web root; "{version}" and "*" match any text.
        internal IEnumerable<string> Resolve()
        {
            foreach (string file in Files)
            {
                string folder = file.Substring(0, file.LastIndexOf('/') + 1);
                string pattern = "^" + Regex.Escape(file.Substring(folder.Length)).Replace(@"\{version}", ".*").Replace(@"\*", ".*") + "$";
                string dir = HostingEnvironment.MapPath(folder);
                if (!Directory.Exists(dir))
                {
                    continue;
                }
                foreach (string name in Directory.GetFiles(dir).Select(System.IO.Path.GetFileName).Where(n => Regex.IsMatch(n, pattern)).OrderBy(n => n))
                {
                    yield return VirtualPathUtility.ToAbsolute(folder + name);
                }
            }
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath) { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath) { }
    }

    public class BundleCollection : List<Bundle>
    {
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();

        internal static IHtmlString Render(string format, string[] paths)
        {
            var html = new StringBuilder();
            foreach (string url in paths.SelectMany(p => Bundles.Where(b => b.Path == p)).SelectMany(b => b.Resolve()).Distinct())
            {
                html.AppendLine(string.Format(format, url));
            }
            return new HtmlString(html.ToString());
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<script src=\"{0}\"></script>", paths);
        }
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths)
        {
            return BundleTable.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths);
        }
    }
}
