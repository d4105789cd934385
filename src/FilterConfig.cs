/*
 * Adds two global MVC filters: standard error handling, then a session check on every action
 * request.
 */
using System.Web;
using System.Web.Mvc;

namespace Valdatia
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
            filters.Add(new Filters.VerificaSession());
        }
    }
}
