/*
 * Serves KPIs for the site: HTML views, JSON endpoints wrapped in JsonResultViewModel, an edit
 * form whose posted model is validated before KpiActions stores it, single and batch deletion, and
 * import and export as XML arrays of KpiMessage. Validation walks the KPI formula tree in a fixed
 * order (name, empty leaves, nested aggregations, unaggregated columns), so the first failing rule
 * decides the FunctionalException message. Actions that accept a CancellationToken link it with
 * the client-disconnect token before calling KpiActions; GetAll, the posted Edit, Import, Delete
 * and the exports pass no token.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Qframework.Web.Mvc;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using System.Threading;
using System.Threading.Tasks;
using Qframework.Common;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common.Exceptions;
using Fennorix.Common;
using Fennorix.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class KpiController : FennorixController
    {
        /// <summary>
        /// Lists the KPIs under the root package; the token is linked first so a disconnected
        /// client also cancels the lookup.
        /// </summary>
        public async Task<ActionResult> Index(CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);

            var result = await KpiActions.GetAllKpis(PackageInfo.RootPackageId, cancellationToken);
            return View(result);
        }

        public async Task<ActionResult> Display(Guid kpiId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);

            var result = await KpiActions.GetKpi(kpiId, isPersonal, cancellationToken);
            return View(result);
        }

        /// <summary>
        /// Picks a partial view named after the KPI's graphic type, e.g. a GraphicType of Gauge
        /// renders "_Gauge".
        /// </summary>
        public async Task<ActionResult> DisplayItem(Guid kpiId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);

            var result = await KpiActions.GetKpi(kpiId, isPersonal, cancellationToken);
            return PartialView("_" + result.GraphicType, result);
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> Get(Guid kpiId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);

            var result = await KpiActions.GetKpi(kpiId, isPersonal, cancellationToken);

            var response = new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = result
            };

            // Get uses JsonHelper.SerializeObject while GetAll and the edit and delete replies use
            // SerializeObjectWithoutCamel and GetData uses SerializeObjectLowercase; changing one
            // changes only that endpoint's output.
            return Content(JsonHelper.SerializeObject(response).ToString(), "application/json");
        }

        /// <summary>
        /// Unlike Index, takes the package id from the caller and runs without a cancellation
        /// token.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ActionResult> GetAll(Guid packageId)
        {
            var result = await KpiActions.GetAllKpis(packageId);

            var response = new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = result
            };

            return Content(JsonHelper.SerializeObjectWithoutCamel(response).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ActionResult> GetData(KpiDataRequest request, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);

            var result = await KpiActions.GetKpiData(request, cancellationToken);

            var response = new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = result
            };

            return Content(JsonHelper.SerializeObjectLowercase(response).ToString(), "application/json");
        }

        /// <summary>
        /// Reuses the settings package picker, passing ItemType.KPI as its model.
        /// </summary>
        public ActionResult SelectPackageToNewKpi()
        {
            return View("~/Views/Settings/SelectPackage.cshtml", ItemType.KPI);
        }

        public async Task<ActionResult> Edit(Guid kpiId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);

            var kpi = await KpiActions.GetPackageKpiWithPermissions(kpiId, isPersonal, cancellationToken);
            return View("Edit", kpi);
        }

        public async Task<ActionResult> Copy(Guid kpiId, bool isPersonal, CancellationToken cancellationToken = default)
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);

            var kpi = await KpiActions.GetPackageKpiWithPermissions(kpiId, isPersonal, cancellationToken);
            // Clearing id, name and description makes the Edit form start from the loaded KPI with
            // a blank identity; the name must be filled in again because ValidateKpi rejects an
            // empty one.
            kpi.Id = Guid.Empty;
            kpi.Name = string.Empty;
            kpi.Description = string.Empty;
            return View("Edit", kpi);
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Edit(KpiModel templateKpi)
        {
            // ValidateKpi throws FunctionalException on the first broken rule, so
            // UpdateTemplateKpi is reached only for a KPI that passes every check.
            templateKpi = ValidateKpi(templateKpi);

            await KpiActions.UpdateTemplateKpi(templateKpi);

            var data = new JsonResultViewModel()
            {
                Result = JsonResultType.OK
            };
            return Content(JsonHelper.SerializeObjectWithoutCamel(data).ToString(), "application/json");
        }

        /// <summary>
        /// Reads the first uploaded file as an XML KpiMessage array and imports it, reporting the
        /// outcome through TempData and always redirecting to Index.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> Import()
        {
            try
            {
                var request = HttpContext.Request;
                if (request.Files != null)
                {
                    var file = request.Files[0];

                    using (StreamReader reader = new StreamReader(file.InputStream))
                    {
                        var kpis = SerializationUtility.XmlToObject<KpiMessage[]>(reader.ReadToEnd());
                        // The inner handler reports the import's own error message; read or
                        // deserialization failures fall to the outer handler, which shows the
                        // generic file format message instead.
                        try
                        {
                            await KpiActions.ImportKpis(kpis);
                        }
                        catch (Exception error)
                        {
                            TempData["TypeMsg"] = "error";
                            TempData["Msg"] = error.Message;
                            return Redirect(Url.Action("Index"));
                        }

                    }
                }
            }
            catch (Exception)
            {
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = Resources.FileFormatError;
                return Redirect(Url.Action("Index"));
            }
            // Success is reported only when neither handler returned early.
            TempData["TypeMsg"] = "success";
            TempData["Msg"] = Resources.ItemsImportedCorrectly;
            return Redirect(Url.Action("Index"));
        }

        [JsonErrorHandler]
        [HttpDelete]
        public async Task<ContentResult> Delete(Guid kpiId, bool isPersonal)
        {
            await KpiActions.DeletePackageKpi(kpiId, isPersonal);

            var data = new JsonResultViewModel()
            {
                Result = JsonResultType.OK
            };
            return Content(JsonHelper.SerializeObjectWithoutCamel(data).ToString(), "application/json");
        }

        /// <summary>
        /// Deletes each listed KPI on its own, so one failure does not stop the rest; a
        /// FunctionalException's message reaches the client, while any other exception is replaced
        /// by Resources.AnErrorOcurred.
        /// </summary>
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Delete(List<ItemExportModel> items)
        {
            List<JsonResultViewModel> result = new List<JsonResultViewModel>();
            foreach (var kpi in items)
            {
                try
                {
                    await KpiActions.DeletePackageKpi(kpi.Id, kpi.IsPersonal);
                    result.Add(new JsonResultViewModel()
                    {
                        Result = JsonResultType.OK,
                        Data = kpi
                    });
                }
                catch (FunctionalException error)
                {
                    result.Add(new JsonResultViewModel()
                    {
                        Result = JsonResultType.Error,
                        Data = kpi,
                        Message = error.Message
                    });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel()
                    {
                        Result = JsonResultType.Error,
                        Data = kpi,
                        Message = Resources.AnErrorOcurred
                    });
                }
            }

            // The envelope is always OK; per-item outcomes are in Data, one entry per input item
            // in input order.
            var data = new JsonResultViewModel()
            {
                Result = JsonResultType.OK,
                Data = result
            };

            return Content(JsonHelper.SerializeObjectWithoutCamel(data).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<FileResult> ExportAll()
        {
            // Exports every KPI under the root package, converting each with
            // ExportHelper.Transform, then serializes the array to XML and returns it UTF-8
            // encoded as KpiExport.xml.
            var templateKpiMessages = await KpiActions.GetAllKpisToExport(PackageInfo.RootPackageId);
            List<KpiMessage> kpis = new List<KpiMessage>();
            foreach (var templateKpi in templateKpiMessages)
            {
                kpis.Add(ExportHelper.Transform(templateKpi));
            }
            var byteArray = Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(kpis.ToArray()));
            return File(byteArray, "text/xml", "KpiExport.xml");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<FileResult> ExportSelection(List<ItemExportModel> itemExportModels)
        {
            List<KpiMessage> kpis = new List<KpiMessage>();
            foreach (var itemExportModel in itemExportModels)
            {
                // Personal KPIs are skipped, so only package KPIs are exported and an all-personal
                // selection yields an empty array.
                if (!itemExportModel.IsPersonal)
                {
                    kpis.Add(await KpiActions.GetKpiMessage(itemExportModel.Id, itemExportModel.IsPersonal));
                }
            }
            var byteArray = Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(kpis.ToArray()));
            return File(byteArray, "text/xml", "KpiExport.xml");
        }

        /// <summary>
        /// Returns the same model unchanged when it passes; the aggregation check is seeded with
        /// whether the root formula itself is an aggregation.
        /// </summary>
        private KpiModel ValidateKpi(KpiModel templateKpi)
        {
            if (string.IsNullOrEmpty(templateKpi.Name))
            {
                // The message template's {name} placeholder is replaced with the localized field
                // name.
                throw new FunctionalException(Resources.NameRequiredError.Replace("{name}", Resources.Name));
            }

            if (HasEmptyNodes(templateKpi.Formula))
            {
                throw new FunctionalException(WebUtilities.GetTranslatedMessage("FullFormulaRequiredForTheKpi"));
            }

            if (HasNestedAggregationsRecursive(templateKpi.Formula))
            {
                throw new FunctionalException(WebUtilities.GetTranslatedMessage("CannotNestAggregations"));
            }

            // For a root like Sum, every column below counts as aggregated from the start.
            if (HasNonAggregatedColumnsRecursive(templateKpi.Formula, GetAggregationOperations().Contains(templateKpi.Formula.Operation)))
            {
                throw new FunctionalException(WebUtilities.GetTranslatedMessage("ColumnsMustBeAggregated"));
            }

            return templateKpi;

        }

        /// <summary>
        /// Reports whether any leaf-type node lacks a value; an empty value is accepted only when
        /// its DataType is System.String, e.g. an empty string constant, and then its sub-formulas
        /// are not examined.
        /// </summary>
        private static bool HasEmptyNodes(FormulaModel formula)
        {
            switch (formula.Operation)
            {
                case KpiOperation.None:
                case KpiOperation.FormVariableValue:
                case KpiOperation.CaseVariableValue:
                case KpiOperation.StepExtraField:
                case KpiOperation.Constant:
                    if (string.IsNullOrEmpty(formula.Value))
                    {
                        return formula.DataType != "System.String";
                    }
                    break;
                default:
                    break;
            }
            var result = false;
            // Other nodes, and leaf nodes with a value, pass only if every sub-formula does; the
            // loop stops at the first empty one.
            foreach (FormulaModel subFormula in formula.SubFormulas)
            {
                if (HasEmptyNodes(subFormula))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// True when some aggregation node has another aggregation anywhere beneath it. Below an
        /// aggregation it switches to HasAggregations for the whole subtree; above one it keeps
        /// descending. E.g. Sum(Max(x)) is true, while Sum(x) combined with Max(y) under a
        /// non-aggregating node is false.
        /// </summary>
        private static bool HasNestedAggregationsRecursive(FormulaModel formula)
        {
            var result = false;
            if (GetAggregationOperations().Contains(formula.Operation))
            {
                foreach (var subFormula in formula.SubFormulas)
                {
                    if (HasAggregations(subFormula))
                    {
                        result = true;
                    }
                }
                return result;
            }
            foreach (var subFormula in formula.SubFormulas)
            {
                if (HasNestedAggregationsRecursive(subFormula))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// True if this node or any descendant is one of the five aggregation operations, stopping
        /// at the first found.
        /// </summary>
        private static bool HasAggregations(FormulaModel formula)
        {
            if (GetAggregationOperations().Contains(formula.Operation))
            {
                return true;
            }

            foreach (var subFormula in formula.SubFormulas)
            {
                if (HasAggregations(subFormula))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// isAggregation says whether this node or an ancestor is an aggregation; once true it
        /// stays true for the whole subtree. Column reads (form variable, case variable, step extra
        /// field) fail when it is false, while constants never do. E.g. Sum(x) combined with y
        /// reports y; Count(x) divided by a constant passes.
        /// </summary>
        private static bool HasNonAggregatedColumnsRecursive(FormulaModel formula, bool isAggregation)
        {
            switch (formula.Operation)
            {
                case KpiOperation.FormVariableValue:
                case KpiOperation.CaseVariableValue:
                case KpiOperation.StepExtraField:
                    return !isAggregation;
                default:
                    break;
            }

            var result = false;
            foreach (var subFormula in formula.SubFormulas)
            {
                // The flag for a child is recomputed from the child's own operation, so an
                // aggregation found mid-tree covers only its own subtree.
                if (HasNonAggregatedColumnsRecursive(subFormula, isAggregation || GetAggregationOperations().Contains(subFormula.Operation)))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a new list on each call; callers only test membership.
        /// </summary>
        private static List<KpiOperation> GetAggregationOperations()
        {
            return new List<KpiOperation>
            {
                KpiOperation.Average,
                KpiOperation.Count,
                KpiOperation.Max,
                KpiOperation.Min,
                KpiOperation.Sum
            };
        }
    }
}
