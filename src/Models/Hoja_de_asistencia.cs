/*
 * Entity for one attendance sheet: user and contract keys are required, company and worker keys
 * are nullable. Each key has a virtual navigation property that Entity Framework can lazy-load.
 */
using System;

namespace Valdatia.Models
{
    public class Hoja_de_asistencia
    {
        public int id { get; set; }
        public int? id_empresa { get; set; }
        public int id_usuario { get; set; }
        public DateTime fecha_asistencia { get; set; }
        /// <summary>
        /// Start and end times are stored as strings, separately from the DateTime visit date.
        /// </summary>
        public string hora_inicio { get; set; }
        public string hora_fin { get; set; }
        public int id_contrato { get; set; }
        public string trabajo_realizado { get; set; }
        public string observaciones_cliente { get; set; }
        public int? id_trabajador { get; set; }

        public virtual contrato contrato { get; set; }
        public virtual empresa empresa { get; set; }
        public virtual trabajador trabajador { get; set; }
        public virtual usuario usuario { get; set; }
    }
}
