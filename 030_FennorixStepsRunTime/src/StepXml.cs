/*
 * Runs a flow step that reads XML from a flow data item or a file. It can validate that XML
 * against a schema and apply an XSLT, then stores the result in a flow data item or a file.
 * Execute drives the work: the three private loaders each open one input as a stream, the schema
 * goes into the reader settings before the reader is created, and then the transform or a raw copy
 * writes the target. Any exception is recorded on the thread and mapped to the failure connection,
 * and the finally block closes the streams. File paths from the configuration pass through tag
 * replacement against the flow before use.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime.Interfaces;
using Qframework.Common;
using Qframework.Common.Exceptions;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Represents an XML step. Performs a specified XSLT transformation on an XML source 
    /// creating an XML destination.
    /// </summary>
    [ManageData]
    [ManageRoles]
    public class StepXml : StepBase
    {
        /// <summary>
        /// Executes the current step.
        /// </summary>
        /// <param name="thread">The thread on which the step executes.</param>
        /// <param name="tenantId">The tenant id.</param>
        /// <returns>The flow step connection which the next step is connected to.</returns>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            // The cast sits before the try, so a configuration of another type throws out of
            // Execute instead of returning the failure connection.
            var config = (StepXmlConfig)Configuration;

            // The streams are declared outside the try so the finally block can close whichever of
            // them were opened, even when a later step throws.
            System.IO.Stream xmlSource = null;
            System.IO.Stream xmlValidation = null;
            System.IO.Stream xmlTransformation = null;
            FlowData xmlTargetData = null;

            try
            {
                // Accessing the XML source.
                xmlSource = this.LoadXmlSource(thread, tenantId, config);
                // The schema stream must be ready before the reader is created, because the
                // settings are taken at XmlReader.Create; a null result means validation is off or
                // no schema file is named.
                xmlValidation = this.LoadXmlValidation(thread, tenantId, config);

                // Accessing the XSLT transformation.
                xmlTransformation = this.LoadXmlTransformation(thread, tenantId, config);

                // Configuring the XML reader.
                var xrs = XmlHelper.GetReaderSettings();
                if (xmlValidation != null)
                {
                    // If validation is enabled but its data item is missing, the loader returns an
                    // empty stream and XmlSchema.Read fails here, which ends in the failure
                    // connection.
                    var xmlSchema = XmlSchema.Read(xmlValidation, null);
                    xrs.ValidationType = ValidationType.Schema;
                    xrs.Schemas.Add(xmlSchema);
                }

                // A null source (file mode with no file name) makes XmlReader.Create throw, and a
                // missing source data item gives an empty stream that fails on the first read, so
                // both cases end in the catch.
                var reader = XmlReader.Create(xmlSource, xrs);

                // Handling XSLT transformation on a selected source item.	
                if (xmlTransformation != null)
                {
                    var xsltReader = XmlReader.Create(xmlTransformation, XmlHelper.GetReaderSettings());

                    var transformation = new XslCompiledTransform();
                    // Loading compiles the stylesheet, so malformed XSLT throws here and is
                    // reported through the catch.
                    transformation.Load(xsltReader);

                    // if the destination is data then write the transforamtion to memory
                    if (config.IsXmlTargetData)
                    {
                        // If the configured data item isn't found, nothing is written and the step
                        // still returns the success connection.
                        xmlTargetData = thread.Flow.FindData(config.XmlTargetDataId);
                        if (xmlTargetData != null)
                        {
                            using (var targetStream = new System.IO.MemoryStream())
                            {
                                // The output goes to memory first so it can be read back as one
                                // string for the data item's Value.
                                transformation.Transform(reader, null, targetStream);
                                // Transform leaves the position at the end; without rewinding,
                                // ReadToEnd would return an empty string.
                                targetStream.Position = 0;
                                using (var sr = new StreamReader(targetStream))
                                {
                                    xmlTargetData.Value = sr.ReadToEnd();
                                    xmlTargetData.Status = ItemStatus.Modified;
                                }
                            }
                        }
                    }
                    // if the destination is a file, write the transformation to the specified file
                    else if (!string.IsNullOrEmpty(config.XmlTargetFile))
                    {
                        // Tags in the configured path are replaced with values from the flow
                        // before the file is opened, so the path can differ per flow instance.
                        var filePath = TagMatchEvaluator.ReplaceTags(config.XmlTargetFile, thread.Flow, tenantId, WriteContext);

                        // StreamWriter creates the file or overwrites an existing one; when
                        // neither a data target nor a file is configured, the transform is skipped
                        // and the step still reports success.
                        using (var xmlTargetFile = new StreamWriter(filePath))
                        {
                            transformation.Transform(reader, null, xmlTargetFile);
                        }
                    }
                }
                else
                {
                    // Without a transformation the source is copied as is: MoveToContent skips the
                    // declaration, comments and whitespace before the root, and ReadOuterXml then
                    // returns the root element with all its content.
                    reader.MoveToContent();

                    if (config.IsXmlTargetData)
                    {
                        xmlTargetData = thread.Flow.FindData(config.XmlTargetDataId);
                        if (xmlTargetData != null)
                        {
                            var sb = new StringBuilder();
                            using (var writer = XmlWriter.Create(sb))
                            {
                                // WriteRaw passes the markup through without escaping, so the
                                // stored value is the root element's markup as ReadOuterXml
                                // returned it.
                                writer.WriteRaw(reader.ReadOuterXml());
                            }
                            xmlTargetData.Value = sb.ToString();
                            xmlTargetData.Status = ItemStatus.Modified;
                        }
                    }
                    else if (!string.IsNullOrEmpty(config.XmlTargetFile))
                    {
                        var filePath = TagMatchEvaluator.ReplaceTags(config.XmlTargetFile, thread.Flow, tenantId, WriteContext);

                        // XmlWriter.Create with a path creates the file or overwrites an existing
                        // one.
                        using (var writer = XmlWriter.Create(filePath))
                        {
                            writer.WriteRaw(reader.ReadOuterXml());
                        }
                    }
                }

                // Success only means no exception was thrown; it doesn't confirm that a target was
                // written.
                return new FlowStepConnection(StepExecutionConstants.XSL_TRANSFORMATION_SUCCEDED);
            }
            catch (Exception ex)
            {
                // Every failure, whatever its type, adds its message to the thread's error text.
                thread.ErrorMessage.AppendLine(ex.Message);
                // Only exceptions that aren't TechnicalException are passed to the tracer.
                if (!(ex is TechnicalException)) Tracer.Instance.Trace(ex);

                return new FlowStepConnection(StepExecutionConstants.XSL_TRANSFORMATION_FAILED);
            }
            finally
            {
                // Closing the streams releases handles opened by File.OpenRead; each is
                // null-checked because a loader may return null or an exception may occur before
                // the loader runs.
                if (xmlSource != null) { xmlSource.Close(); xmlSource = null; }
                if (xmlValidation != null) { xmlValidation.Close(); xmlValidation = null; }
                if (xmlTransformation != null) { xmlTransformation.Close(); xmlTransformation = null; }
            }
        }

        /// <summary>
        /// Returns null when transformation is disabled or, in file mode, when no file name is set;
        /// in data mode it returns a MemoryStream, which stays empty if the data item isn't found.
        /// </summary>
        private System.IO.Stream LoadXmlTransformation(FlowThread thread, Guid tenantId, StepXmlConfig config)
        {
            System.IO.Stream result = null;
            FlowData transformData = null;
            if (config.XmlEnableTransformation)
            {
                if (config.IsXmlTransformationData)
                {
                    result = new System.IO.MemoryStream();
                    transformData = thread.Flow.FindData(config.XmlTransformationDataId);
                    if (transformData != null)
                    {
                        // An XmlWriter created over a stream leaves that stream open when the
                        // writer is disposed, so the MemoryStream can still be rewound and read.
                        using (var writer = XmlWriter.Create(result))
                        {
                            writer.WriteRaw(transformData.Value);
                        }
                        // Writing leaves the position at the end, where a reader would see no
                        // content, so the stream is rewound.
                        result.Position = 0;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(config.XmlTransformationFile))
                    {
                        var filePath = TagMatchEvaluator.ReplaceTags(config.XmlTransformationFile, thread.Flow, tenantId, WriteContext);
                        // File.OpenRead throws if the resolved path doesn't exist, and Execute's
                        // catch turns that into the failure connection.
                        result = System.IO.File.OpenRead(filePath);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors LoadXmlTransformation for the schema input: null when validation is disabled or
        /// no file is named, an empty stream when the data item is missing.
        /// </summary>
        private System.IO.Stream LoadXmlValidation(FlowThread thread, Guid tenantId, StepXmlConfig config)
        {
            System.IO.Stream result = null;
            FlowData validationData = null;
            if (config.XmlEnableValidation)
            {
                if (config.IsXmlValidationData)
                {
                    result = new System.IO.MemoryStream();
                    validationData = thread.Flow.FindData(config.XmlValidationDataId);
                    if (validationData != null)
                    {
                        using (var writer = XmlWriter.Create(result))
                        {
                            writer.WriteRaw(validationData.Value);
                        }
                        result.Position = 0;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(config.XmlValidationFile))
                    {
                        var filePath = TagMatchEvaluator.ReplaceTags(config.XmlValidationFile, thread.Flow, tenantId, WriteContext);
                        result = System.IO.File.OpenRead(filePath);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the other loaders the source has no enable flag, so it is always loaded; it
        /// returns null only in file mode with no file name, and an empty stream when the data item
        /// is missing.
        /// </summary>
        private System.IO.Stream LoadXmlSource(FlowThread thread, Guid tenantId, StepXmlConfig config)
        {
            System.IO.Stream result = null;
            FlowData xmlSourceData = null;
            if (config.IsXmlSourceData)
            {
                result = new System.IO.MemoryStream();
                xmlSourceData = thread.Flow.FindData(config.XmlSourceDataId);
                if (xmlSourceData != null)
                {
                    using (var xmlSource = XmlWriter.Create(result))
                    {
                        xmlSource.WriteRaw(xmlSourceData.Value);
                    }
                    result.Position = 0;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(config.XmlSourceFile))
                {
                    var filePath = TagMatchEvaluator.ReplaceTags(config.XmlSourceFile, thread.Flow, tenantId, WriteContext);
                    result = System.IO.File.OpenRead(filePath);
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the default Execution points for the step.
        /// </summary>
        /// <param name="configuration">The step configuration.</param>
        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // Both values are constants and the configuration argument isn't read, so every XML
            // step gets the same execution points.
            CurrentExecutionPoints = 1.0m;
            VariableExecutionPointsPerSecond = 0.1m;
        }
    }
}
