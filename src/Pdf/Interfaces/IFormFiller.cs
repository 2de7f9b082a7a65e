using System.Collections.Generic;
using System.IO;

namespace Zalrivel.Utils.Pdf.Interfaces
{
    /// <summary>Fills the fields of a PDF form.</summary>
    public interface IFormFiller
    {
        /// <summary>Sets the form's fields from the field data and flattens the form.</summary>
        /// <param name="pdfStream">The PDF form.</param>
        /// <param name="fieldData">Values by field name; names that are no field are skipped.</param>
        /// <returns>The filled, flattened PDF.</returns>
        MemoryStream FillForm(Stream pdfStream, IDictionary<string, string> fieldData);
    }
}
