/*
 * Runs before each MVC action and redirects to the login page when no user object is stored in
 * session. Requests handled by AccesoController are exempt, so the login pages stay reachable
 * without a session.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Valdatia.Controllers;
using Valdatia.Models;

namespace Valdatia.Filters
{
    public class VerificaSession: ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {            
            try
            {
                base.OnActionExecuting(filterContext);
                usuario oUsuario = (usuario)HttpContext.Current.Session["User"];
                if (oUsuario == null && !(filterContext.Controller is AccesoController))
                {
                    filterContext.Result = new RedirectResult("/Acceso/Login");
                }
            }
            catch (Exception)
            {
                // Any exception while reading the session also redirects to login, for example
                // when there is no session or the "User" entry is not a usuario.
                filterContext.Result = new RedirectResult("~/Acceso/Login");
            }
        }
    }
}
