// Stand-in for the remote tax-free server: makes the small one-page PDF (Helvetica text lines)
// that it sends for rendered cheques.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TaxFreeServer
{
    public static class Pdf
    {
        public static byte[] FromLines(IList<string> lines)
        {
            StringBuilder content = new StringBuilder("BT /F1 11 Tf 50 800 Td 14 TL\n");
            foreach (string line in lines)
            {
                content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
            }
            content.Append("ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + Encoding.GetEncoding(28591).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream",
            };
            MemoryStream pdf = new MemoryStream();
            List<long> offsets = new List<long>();
            Write(pdf, "%PDF-1.4\n");
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                Write(pdf, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = pdf.Length;
            Write(pdf, "xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in offsets) Write(pdf, offset.ToString("D10") + " 00000 n \n");
            Write(pdf, "trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return pdf.ToArray();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.GetEncoding(28591).GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
