/*
 * Entity Framework context exposing one DbSet per model entity: contracts, companies, attendance
 * sheets, roles, workers and users. The classes are not used to build the model by Code First
 * conventions. Instead, the mapping is expected to come from the metadata referenced by the
 * configured connection string.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace Valdatia.Models
{
    public class db_draronixEntities : DbContext
    {
        /// <summary>
        /// Takes its connection string from the configuration entry named db_draronixEntities.
        /// </summary>
        public db_draronixEntities()
            : base("name=db_draronixEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here makes any attempt to build the model from these classes by Code First
            // conventions fail instead of producing a different mapping.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<contrato> contrato { get; set; }
        public virtual DbSet<empresa> empresa { get; set; }
        public virtual DbSet<Hoja_de_asistencia> Hoja_de_asistencia { get; set; }
        public virtual DbSet<rol> rol { get; set; }
        public virtual DbSet<trabajador> trabajador { get; set; }
        public virtual DbSet<usuario> usuario { get; set; }
    }
}
