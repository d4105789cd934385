/*
 * Entity for a client company with contact details and optional contract, worker and user keys,
 * each paired with a navigation property. It also holds collections of attendance sheets and
 * workers, which the constructor starts empty.
 */
using System.Collections.Generic;

namespace Valdatia.Models
{
    public class empresa
    {
        public empresa()
        {
            Hoja_de_asistencia = new HashSet<Hoja_de_asistencia>();
            trabajador1 = new HashSet<trabajador>();
        }

        public int id { get; set; }
        public string razon_social { get; set; }
        public string direccion { get; set; }
        public string cif { get; set; }
        public string telefono { get; set; }
        public string correo { get; set; }
        public int? id_contrato { get; set; }
        public int? id_trabajador { get; set; }
        public int? id_usuario { get; set; }

        public virtual contrato contrato { get; set; }
        public virtual trabajador trabajador { get; set; }
        public virtual usuario usuario { get; set; }
        public virtual ICollection<Hoja_de_asistencia> Hoja_de_asistencia { get; set; }
        /// <summary>
        /// A separate collection of workers, distinct from the single trabajador reached through
        /// id_trabajador.
        /// </summary>
        public virtual ICollection<trabajador> trabajador1 { get; set; }
    }
}
