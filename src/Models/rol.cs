/*
 * Role entity with a name and the users holding it; the constructor starts that collection empty.
 */
using System.Collections.Generic;

namespace Valdatia.Models
{
    public class rol
    {
        public rol()
        {
            usuario = new HashSet<usuario>();
        }

        public int id { get; set; }
        public string nombre { get; set; }

        public virtual ICollection<usuario> usuario { get; set; }
    }
}
