/*
 * Flat form model for an attendance report: company, worker, technician, visit times, client and
 * case identifiers, contract and attendance-mode flags, free-text sections and signature fields.
 */
namespace Valdatia.Models
{
    public class Formulario
    {
        public string Empresa { get; set; }
        public string CIF { get; set; }
        public string Direccion { get; set; }
        public string Trabajador { get; set; }
        public string Cargo { get; set; }
        public string Tecnico { get; set; }
        /// <summary>
        /// Arrival time, visit date and departure time are plain strings, and this class neither
        /// parses nor validates them.
        /// </summary>
        public string HLlegada { get; set; }
        public string FechaAsistencia { get; set; }
        public string HSalida { get; set; }
        public string ID_Cliente { get; set; }
        public string ID_Caso { get; set; }
        /// <summary>
        /// Contrato_SI and Contrato_NO are independent flags, as are PRESENCIAL and REMOTO; nothing
        /// here stops both being true or both false.
        /// </summary>
        public bool Contrato_SI { get; set; }
        public bool Contrato_NO { get; set; }
        public bool PRESENCIAL { get; set; }
        public bool REMOTO { get; set; }
        public string RAZONES { get; set; }
        public string TRABAJOS_REALIZADOS { get; set; }
        public string OBSERVACIONES { get; set; }
        public string FIRMA_SELLO { get; set; }
        public string Nombre_firma { get; set; }
        public string Cargo_firma { get; set; }
        public string CIF_firma { get; set; }
    }
}
