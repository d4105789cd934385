using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Valdatia.Models
{
    public class GeneratePDF
    {
        /// <summary>
        /// Writes every field of the form as a "label: value" line into a new PDF in the temp
        /// folder and returns the file's path; the booleans show as marked or unmarked boxes.
        /// </summary>
        public string GenerateAttendanceSheet(Formulario formulario)
        {
            string fileName = Path.Combine(Path.GetTempPath(), "Hoja_de_asistencia_" + Guid.NewGuid().ToString("N") + ".pdf");
            Document document = new Document();
            PdfWriter.GetInstance(document, new FileStream(fileName, FileMode.Create));
            document.Open();
            foreach (var propiedad in typeof(Formulario).GetProperties())
            {
                object valor = propiedad.GetValue(formulario);
                if (valor is bool)
                {
                    valor = (bool)valor ? "[X]" : "[ ]";
                }
                document.Add(new Paragraph(propiedad.Name + ": " + valor));
            }
            // Closing the document also closes the file.
            document.Close();
            return fileName;
        }
    }
}
