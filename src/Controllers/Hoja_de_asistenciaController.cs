/*
 * Serves the web pages for attendance sheets: it lists, shows, creates, edits and deletes rows of
 * the Hoja_de_asistencia table through one Entity Framework context, and a separate pair of
 * actions turns a posted form into a PDF download. Each create and edit page needs four dropdown
 * lists (contract, company, worker, user). The actions put these into ViewBag under the names of
 * the matching foreign-key fields and rebuild them before the form is shown again. The _tecnico
 * and _user actions repeat the list, detail, create and edit flows with their own views, and the
 * _tecnico saves return to Index_tecnico. The context lives as long as the controller and is
 * released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Valdatia.Models;

namespace Valdatia.Controllers
{
    public class Hoja_de_asistenciaController : Controller
    {
        /// <summary>
        /// One context per controller instance, shared by every action this instance runs; Dispose
        /// releases it.
        /// </summary>
        private db_draronixEntities db = new db_draronixEntities();

        // GET: Hoja_de_asistencia
        public ActionResult Index()
        {
            // Include eager-loads the four related rows in the same query, so the view can show
            // contract, company, worker and user for each sheet without loading them one by one.
            var hoja_de_asistencia = db.Hoja_de_asistencia.Include(h => h.contrato).Include(h => h.empresa).Include(h => h.trabajador).Include(h => h.usuario);
            // ToList runs the query here, so the view gets loaded objects rather than a query that
            // depends on the context staying open.
            return View(hoja_de_asistencia.ToList());
        }

        // GET: Hoja_de_asistencia/Details/5
        public ActionResult Details(int? id)
        {
            // A request with no id gets 400 Bad Request, and an id with no matching row gets 404.
            // For example, /Details/5 with no sheet 5 returns 404.
            if (id == null)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }
            Hoja_de_asistencia hoja_de_asistencia = db.Hoja_de_asistencia.Find(id);
            if (hoja_de_asistencia == null)
            {
                return HttpNotFound();
            }
            return View(hoja_de_asistencia);
        }

        // GET: Hoja_de_asistencia/Create
        public ActionResult Create()
        {
            // Each SelectList uses the id as the option value and a readable column as the text.
            // The ViewBag key matches the model's foreign-key property, so the chosen id posts
            // back into that property.
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre");
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social");
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre");
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre");
            return View();
        }

        // POST: Hoja_de_asistencia/Create
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para obtener 
        // más detalles, vea https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Include = "id,id_empresa,id_usuario,fecha_asistencia,hora_inicio,hora_fin,id_contrato,trabajo_realizado,observaciones_cliente,id_trabajador")] Hoja_de_asistencia hoja_de_asistencia)
        {
            // Failures inside Add or SaveChanges are caught, and their message goes into
            // ViewBag.Error. The request then falls through to redisplay the form rather than
            // returning an error page.
            try
            {
                if (ModelState.IsValid)
                {
                    db.Hoja_de_asistencia.Add(hoja_de_asistencia);
                    db.SaveChanges();
                    return RedirectToAction("Index");
                }
            }

            catch (Exception Error)
            {
                ViewBag.Error = Error.Message;
            }

            // An invalid sheet and a failed save both show the form again.
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre", hoja_de_asistencia.id_contrato);
            // The fourth argument preselects the id the user had chosen. ViewBag does not survive
            // between requests, so the lists must be built again for the redisplayed form.
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social", hoja_de_asistencia.id_empresa);
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre", hoja_de_asistencia.id_trabajador);
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre", hoja_de_asistencia.id_usuario);
            return View(hoja_de_asistencia);
        }

        // GET: Hoja_de_asistencia/Edit/5
        public ActionResult Edit(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }
            Hoja_de_asistencia hoja_de_asistencia = db.Hoja_de_asistencia.Find(id);
            if (hoja_de_asistencia == null)
            {
                return HttpNotFound();
            }
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre", hoja_de_asistencia.id_contrato);
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social", hoja_de_asistencia.id_empresa);
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre", hoja_de_asistencia.id_trabajador);
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre", hoja_de_asistencia.id_usuario);
            return View(hoja_de_asistencia);
        }

        // POST: Hoja_de_asistencia/Edit/5
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para obtener 
        // más detalles, vea https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Include = "id,id_empresa,id_usuario,fecha_asistencia,hora_inicio,hora_fin,id_contrato,trabajo_realizado,observaciones_cliente,id_trabajador")] Hoja_de_asistencia hoja_de_asistencia)
        {
            // Edit has no try/catch, so an exception from SaveChanges propagates out of the
            // action.
            if (ModelState.IsValid)
            {
                // Attaches the posted object without loading the stored row and marks it Modified.
                // The update then writes its bound values over the row whose key matches the
                // posted id.
                db.Entry(hoja_de_asistencia).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            // Reached only when validation fails; the form comes back with the user's choices
            // preselected.
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre", hoja_de_asistencia.id_contrato);
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social", hoja_de_asistencia.id_empresa);
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre", hoja_de_asistencia.id_trabajador);
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre", hoja_de_asistencia.id_usuario);
            return View(hoja_de_asistencia);
        }

        // GET: Hoja_de_asistencia/Delete/5
        public ActionResult Delete(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }
            Hoja_de_asistencia hoja_de_asistencia = db.Hoja_de_asistencia.Find(id);
            if (hoja_de_asistencia == null)
            {
                return HttpNotFound();
            }
            return View(hoja_de_asistencia);
        }

        // POST: Hoja_de_asistencia/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(int id)
        {
            // The id is a non-nullable int, so a POST without an id fails model binding before
            // this runs. A missing row still gives 404.
            Hoja_de_asistencia hoja_de_asistencia = db.Hoja_de_asistencia.Find(id);
            if (hoja_de_asistencia == null)
            {
                return HttpNotFound();
            }
            db.Hoja_de_asistencia.Remove(hoja_de_asistencia);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Releases the context when MVC disposes the controller at the end of the request.
        /// base.Dispose runs in both branches.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only renders the form whose fields bind to Formulario on the POST to Generador.
        /// </summary>
        [HttpGet]
        public ActionResult GenerarPDF()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Generador(Formulario formulario)
        {
            // A null form raises an ArgumentException instead of returning an HTTP status.
            if (formulario == null)
                throw new ArgumentException(nameof(formulario));


            GeneratePDF creator = new GeneratePDF();

            // The generator returns a file name. An empty or blank name counts as a failed
            // generation and gets 404 with a Spanish message.
            string fileName = creator.GenerateAttendanceSheet(formulario);

            if (string.IsNullOrWhiteSpace(fileName))
                return HttpNotFound("Un error ocurrio al crear el archivo");

            // With a string argument, File serves the file at that path with the PDF content type.
            return File(fileName, "application/pdf");
        }


        /// <summary>
        /// Same query as Index; the result renders through the Index_user view.
        /// </summary>
        public ActionResult Index_user()
        {
            var hoja_de_asistencia = db.Hoja_de_asistencia.Include(h => h.contrato).Include(h => h.empresa).Include(h => h.trabajador).Include(h => h.usuario);
            return View(hoja_de_asistencia.ToList());
        }
        public ActionResult Index_tecnico()
        {
            // Same eager-loaded list as Index, rendered through the technician's view.
            var hoja_de_asistencia = db.Hoja_de_asistencia.Include(h => h.contrato).Include(h => h.empresa).Include(h => h.trabajador).Include(h => h.usuario);
            return View(hoja_de_asistencia.ToList());
        }


        /// <summary>
        /// Same 400/404 checks as Details, but the result renders through the Details_tecnico view.
        /// </summary>
        public ActionResult Details_tecnico(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }
            Hoja_de_asistencia hoja_de_asistencia = db.Hoja_de_asistencia.Find(id);
            if (hoja_de_asistencia == null)
            {
                return HttpNotFound();
            }
            return View(hoja_de_asistencia);
        }

        // GET: Hoja_de_asistencia/Create_tecnico
        public ActionResult Create_tecnico()
        {
            // Builds the same four dropdown lists as Create, with nothing preselected.
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre");
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social");
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre");
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre");
            return View();
        }

        // POST: Hoja_de_asistencia/Create_tecnico
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para obtener 
        // más detalles, vea https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create_tecnico([Bind(Include = "id,id_empresa,id_contrato,id_trabajador,id_usuario,fecha_asistencia,hora_inicio,hora_fin,observaciones_cliente,trabajo_realizado")] Hoja_de_asistencia hoja_de_asistencia)
        {
            if (ModelState.IsValid)
            {
                // Whatever date was posted is replaced by the server's current date and time. A
                // technician's sheet therefore always records when it was saved.
                hoja_de_asistencia.fecha_asistencia = System.DateTime.Now;
                db.Hoja_de_asistencia.Add(hoja_de_asistencia);
                db.SaveChanges();
                // On success the user goes back to the technician list instead of Index.
                return RedirectToAction("Index_tecnico");
            }

            // Redisplay after a validation failure keeps the posted choices selected.
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre", hoja_de_asistencia.id_contrato);
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social", hoja_de_asistencia.id_empresa);
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre", hoja_de_asistencia.id_trabajador);
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre", hoja_de_asistencia.id_usuario);
            return View(hoja_de_asistencia);
        }


        // GET: Hoja_de_asistencia/Edit_tecnico/5
        public ActionResult Edit_tecnico(int? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.BadRequest);
            }
            // Loads the stored sheet so the form and its four dropdowns start from its current
            // values.
            Hoja_de_asistencia hoja_de_asistencia = db.Hoja_de_asistencia.Find(id);
            if (hoja_de_asistencia == null)
            {
                return HttpNotFound();
            }
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre", hoja_de_asistencia.id_contrato);
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social", hoja_de_asistencia.id_empresa);
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre", hoja_de_asistencia.id_trabajador);
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre", hoja_de_asistencia.id_usuario);
            return View(hoja_de_asistencia);
        }

        // POST: Hoja_de_asistencia/Edit_tecnico/5
        // Para protegerse de ataques de publicación excesiva, habilite las propiedades específicas a las que desea enlazarse. Para obtener 
        // más detalles, vea https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit_tecnico([Bind(Include = "id,id_empresa,id_usuario,fecha_asistencia,hora_inicio,hora_fin,id_contrato,trabajo_realizado,observaciones_cliente,id_trabajador")] Hoja_de_asistencia hoja_de_asistencia)
        {
            if (ModelState.IsValid)
            {
                // As in Edit, the posted sheet overwrites the stored row without a prior load.
                // Unlike Create_tecnico, the date here comes from the form.
                db.Entry(hoja_de_asistencia).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index_tecnico");
            }
            // On a validation failure the lists are rebuilt with the posted ids preselected, and
            // the Edit_tecnico view is shown again.
            ViewBag.id_contrato = new SelectList(db.contrato, "id", "nombre", hoja_de_asistencia.id_contrato);
            ViewBag.id_empresa = new SelectList(db.empresa, "id", "razon_social", hoja_de_asistencia.id_empresa);
            ViewBag.id_trabajador = new SelectList(db.trabajador, "id", "nombre", hoja_de_asistencia.id_trabajador);
            ViewBag.id_usuario = new SelectList(db.usuario, "id", "nombre", hoja_de_asistencia.id_usuario);
            return View(hoja_de_asistencia);
        }
    }
}
