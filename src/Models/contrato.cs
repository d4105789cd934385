/*
 * Entity for a contract with a name and a description, linked to many companies and attendance
 * sheets. The constructor starts both collections empty, so items can be added before anything is
 * loaded.
 */
using System.Collections.Generic;

namespace Valdatia.Models
{
    public class contrato
    {
        public contrato()
        {
            empresa = new HashSet<empresa>();
            Hoja_de_asistencia = new HashSet<Hoja_de_asistencia>();
        }

        public int id { get; set; }
        public string nombre { get; set; }
        public string Descripción { get; set; }

        public virtual ICollection<empresa> empresa { get; set; }
        public virtual ICollection<Hoja_de_asistencia> Hoja_de_asistencia { get; set; }
    }
}
