namespace Valdatia.Models
{
    public class usuario
    {
        public int id { get; set; }
        public string nombre { get; set; }
        public string correo { get; set; }
        public string contraseña { get; set; }
        public int id_rol { get; set; }
    }
}
