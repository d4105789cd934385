using System.Web;
using System.Web.Optimization;

namespace Valdatia
{
    public class BundleConfig
    {
        // Para obtener más información sobre los bundles, visite https://go.microsoft.com/fwlink/?LinkId=301862
        public static void RegisterBundles(BundleCollection bundles)
        {
            // Order of Include calls is the order files are emitted; jQuery must come first so
            // later bundles that depend on it find it loaded.
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                        "~/Scripts/jquery-3.4.1.js",
                        "~/Scripts/jquery-{version}.js"));

            // The wildcard pulls in every jquery.validate file, including the unobtrusive adapter,
            // in one bundle.
            bundles.Add(new ScriptBundle("~/bundles/jqueryval").Include(
                        "~/Scripts/jquery.validate*"));

            // Utilice la versión de desarrollo de Modernizr para desarrollar y obtener información. Cuando esté listo
            // para la producción, use la herramienta de compilación disponible en https://modernizr.com para seleccionar solo las pruebas que necesite.
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include(
                        "~/Scripts/modernizr-*"));

            // Dashboard.js is served inside the bootstrap bundle, so any page rendering this
            // bundle also runs the dashboard script.
            bundles.Add(new ScriptBundle("~/bundles/bootstrap").Include(
                      "~/Scripts/bootstrap.js", "~/Scripts/Dashboard.js"));

            // Both bootstrap.css and bootstrap.min.css are included; later rules win, so site.css
            // overrides everything above it.
            bundles.Add(new StyleBundle("~/Content/css").Include(
                      "~/Content/bootstrap.css", "~/Content/General.css",
                      "~/Content/bootstrap.min.css", "~/Content/site.css"));
            //Login
            bundles.Add(new ScriptBundle("~/bundles/Login").Include(
                      "~/Scripts/LoginScript.js"));
            bundles.Add(new StyleBundle("~/Content/Login").Include(
                      "~/Content/LoginStyles.css"));
        }
    }
}
