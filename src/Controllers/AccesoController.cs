using System.Linq;
using System.Web.Mvc;
using Valdatia.Models;

namespace Valdatia.Controllers
{
    public class AccesoController : Controller
    {
        // GET: Acceso/Login
        public ActionResult Login()
        {
            return View();
        }

        // POST: Acceso/Login
        [HttpPost]
        public ActionResult Login(string correo, string contraseña)
        {
            using (db_draronixEntities db = new db_draronixEntities())
            {
                usuario oUsuario = db.usuario.FirstOrDefault(u => u.correo == correo && u.contraseña == contraseña);
                if (oUsuario == null)
                {
                    ViewBag.Error = "Usuario o contraseña incorrecta";
                    return View();
                }
                Session["User"] = oUsuario;
                // Each role lands on its own list: 1 Administrador, 2 Tecnico, 3 Usuario.
                switch (oUsuario.id_rol)
                {
                    case 1:
                        return RedirectToAction("Index", "Hoja_de_asistencia");
                    case 2:
                        return RedirectToAction("Index_tecnico", "Hoja_de_asistencia");
                    default:
                        return RedirectToAction("Index_user", "Hoja_de_asistencia");
                }
            }
        }
    }
}
