/*
 * Keeps a two-way cache between BPMN string ids and export Guids, so each id keeps one partner for
 * the mapper's lifetime. Whichever direction is asked first creates the pair and records it in
 * both dictionaries.
 */
using Fennorix.Common;
using System;
using System.Collections.Generic;

namespace Fennorix.Bpmn.Utils
{
    internal class IdMapper
    {
        /// <summary>
        /// Inverse of exportIdToBpmnId; both GetId overloads always write the two dictionaries
        /// together.
        /// </summary>
        Dictionary<string, Guid> bpmnIdToExportId = new Dictionary<string, Guid>();
        Dictionary<Guid, string> exportIdToBpmnId = new Dictionary<Guid, string>();

        /// This can generate an ID based on converting a Guid to string format, if convertToGuid is true
        internal Guid GetId(string bpmnId, bool convertToGuid = false)
        {
            if (!bpmnIdToExportId.ContainsKey(bpmnId))
            {
                // Underscores become dashes so that an id such as
                // _12345678_9abc_def0_1234_56789abcdef0 can match the pattern. The Guid is reused
                // only when convertToGuid is set and there is exactly one match; zero or several
                // matches give a random Guid.
                var guidMatches = Constants.GUID_REGEX.Matches(bpmnId.Replace('_', '-'));
                var exportId = convertToGuid && guidMatches.Count == 1 ? Guid.Parse(guidMatches[0].Value) : Guid.NewGuid();
                bpmnIdToExportId[bpmnId] = exportId;
                exportIdToBpmnId[exportId] = bpmnId;
            }
            return bpmnIdToExportId[bpmnId];
        }
        internal string GetId(Guid exportId)
        {
            if (!exportIdToBpmnId.ContainsKey(exportId))
            {
                // Adds a leading underscore and swaps dashes for underscores, so Guid
                // 12345678-9abc-def0-1234-56789abcdef0 becomes
                // _12345678_9abc_def0_1234_56789abcdef0, the form that GetId(string, true) turns
                // back.
                var bpmnId = "_" + exportId.ToString().Replace('-', '_');
                exportIdToBpmnId[exportId] = bpmnId;
                bpmnIdToExportId[bpmnId] = exportId;
            }
            return exportIdToBpmnId[exportId];
        }
    }
}
