namespace Valdatia.Models
{
    public class trabajador
    {
        public int id { get; set; }
        public string nombre { get; set; }
    }
}
