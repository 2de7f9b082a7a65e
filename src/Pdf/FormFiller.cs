/*
 * Fills named PDF form fields with iTextSharp and returns a flattened copy in memory, ignoring
 * data keys that have no matching field in the form.
 */
using Zalrivel.Utils.Pdf.Interfaces;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using System.Collections.Generic;
using System.IO;

namespace Zalrivel.Utils.Pdf
{
    /// <inheritdoc />
    public class FormFiller : IFormFiller
    {
        #region Public methods

        /// <inheritdoc />
        public MemoryStream FillForm(Stream pdfStream, IDictionary<string, string> fieldData)
        {
            using var reader = new PdfReader(pdfStream, true);
            var result = new MemoryStream();
            var stamper = new PdfStamper(reader, result);
            var fields = stamper.AcroFields;
            LoadFields(fields, fieldData);
            // Flattening turns the filled fields into fixed page content, so the returned PDF has
            // no editable form.
            stamper.FormFlattening = true;
            // Keeps stamper.Close from closing the MemoryStream; the returned stream is left
            // positioned at its end, so callers must rewind it before reading.
            stamper.Writer.CloseStream = false;
            stamper.Close();
            return result;
        }


        #endregion Public methods

        #region Private methods

        private void LoadFields(AcroFields fields, IDictionary<string, string> fieldData)
        {
            foreach (var field in fieldData)
            {
                if (fields.Fields.ContainsKey(field.Key))
                {
                    fields.SetField(field.Key, field.Value);
                }
            }
        }

        #endregion Private methods
    }
}
