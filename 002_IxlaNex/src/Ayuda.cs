/*
 * Holds one help entry for a question: its text, plus page and book reference strings, all set by
 * the constructor.
 */
namespace IxlaNex
{
    public class Ayuda
    {
        public string Texto { get; set; }
        public string Pagina { get; set; }
        public string Libro { get; set; }

        public Ayuda(string Texto, string Pagina, string Libro)
        {
            this.Texto = Texto;
            this.Pagina = Pagina;
            this.Libro = Libro;
        }
    }
}
