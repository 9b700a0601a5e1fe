/*
 * Reduces a file name to plain characters the current platform allows, keeping its extension. The
 * base name is decomposed so accent marks drop out, mapped through the replacement table,
 * recomposed, and then each platform-invalid character becomes '_'. A blank result, or one with
 * only underscores and whitespace, becomes "file".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;


public static class FileNameCleaner
{
    public static string CleanFileName(string fileName)
    {
        if (string.IsNullOrWhiteSpace(fileName))
            return "file";

        // The extension, dot included, is appended at the end unchanged, skipping both the map and
        // the invalid-character pass.
        var extension = Path.GetExtension(fileName);
        var name = Path.GetFileNameWithoutExtension(fileName);

        // Normalizamos (elimina diacríticos tipo á -> a)
        var normalized = name.Normalize(NormalizationForm.FormD);
        var sb = new StringBuilder();

        // Example: in "Canción ¿Ya?" FormD splits 'ó' into 'o' plus a combining accent that is
        // dropped here, '¿' maps to a space and '?' to '_', giving "Cancion  Ya_".
        foreach (char c in normalized)
        {
            var unicodeCategory = CharUnicodeInfo.GetUnicodeCategory(c);
            if (unicodeCategory != UnicodeCategory.NonSpacingMark)
            {
                // Reemplazo personalizado si existe
                if (ReplacementMap.TryGetValue(c, out char replacement))
                {
                    sb.Append(replacement);
                }
                else
                {
                    sb.Append(c);
                }
            }
        }

        var result = sb.ToString().Normalize(NormalizationForm.FormC);

        // Eliminar caracteres inválidos del sistema de archivos
        char[] invalidChars = Path.GetInvalidFileNameChars();
        var cleanedBuilder = new StringBuilder();

        foreach (char ch in result)
        {
            if (invalidChars.Contains(ch))
                cleanedBuilder.Append('_');
            else
                cleanedBuilder.Append(ch);
        }

        var cleaned = cleanedBuilder.ToString();

        // Si queda vacío, poner "file"
        if (string.IsNullOrWhiteSpace(cleaned.Trim('_')))
            cleaned = "file";

        return cleaned + extension;
    }

    /// <summary>
    /// Each character is mapped at most once and the result is not looked up again; a duplicate key
    /// makes this initializer throw on first use of the class.
    /// </summary>
    private static readonly Dictionary<char, char> ReplacementMap = new Dictionary<char, char>
    {
        // Eñe y cedilla
        { 'ñ', 'n' },
        { 'Ñ', 'N' },
        { 'ç', 'c' },
        { 'Ç', 'C' },

        // Vocales tildadas y sus derivados
        { 'á', 'a' }, { 'Á', 'A' },
        { 'é', 'e' }, { 'É', 'E' },
        { 'í', 'i' }, { 'Í', 'I' },
        { 'ó', 'o' }, { 'Ó', 'O' },
        { 'ú', 'u' }, { 'Ú', 'U' },

        { 'â', 'a' }, { 'Â', 'A' },
        { 'ê', 'e' }, { 'Ê', 'E' },
        { 'î', 'i' }, { 'Î', 'I' },
        { 'ô', 'o' }, { 'Ô', 'O' },
        { 'û', 'u' }, { 'Û', 'U' },

        { 'ã', 'a' }, { 'Ã', 'A' },
        { 'õ', 'o' }, { 'Õ', 'O' },

        { 'ü', 'u' }, { 'Ü', 'U' },

        // Otros caracteres especiales
        { '“', '"' }, { '”', '"' },
        { '—', '-' },
        { '¡', ' ' }, { '¿', ' ' },
        { '°', '_' },

        // Caracteres extra por si acaso
        { '?', '_' },
        { '/', '_' },
        { '\\', '_' },
        { '|', '_' },
        { '*', '_' },
        { '<', '_' },
        { '>', '_' },
        { '"', '_' },
        { '\'', '_' },
        { '[', '_' },
        { ']', '_' },
        { '!', '_' },

        {':', '_' },
    };
}
