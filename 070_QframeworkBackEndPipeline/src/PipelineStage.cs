/*
 * Wraps one configured pipeline handler. Each constructor stores the handler settings and the
 * stage-specific XML, then calls Activate. Activate creates the handler type by reflection,
 * initializes it with the stage XML (or the handler's own config when that is null), and checks
 * that it implements the interfaces its activation mode requires. With ShareInstance set, the
 * instance built at construction is kept and returned by every GetHandlerInstance call. Otherwise
 * that first instance is discarded, so a bad handler still fails with TechnicalException when the
 * stage is built, and each later call builds a fresh one.
 */
using System;
using System.Text;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.Common.Exceptions;
using Qframework.Common;
using System.Xml;
using Qframework.BackEnd.Pipeline.Interfaces;
using Qframework.BackEnd.Pipeline.Properties;
using System.Threading;

namespace Qframework.BackEnd.Pipeline
{
    /// <summary>
    /// Representa uma etapa do processamento da mensagem.
    /// </summary>
    public class PipelineStage
    {
        HandlerConfig _handlerConfig;
        XmlNode _pipelineConfig;
        /// <summary>
        /// Set only when ShareInstance is true and stays null otherwise.
        /// </summary>
        object _globalHandler;

        /// <summary>
        /// Cria uma nova instância de um PipelineStage
        /// </summary>
        /// <param name="config">Configuração das etapas do pipeline (/qframework/pipeline/pipeline-stages)</param>
        /// <param name="pipelineConfig">Configuração específica da etapa</param>
        public PipelineStage(HandlerConfig config, XmlNode pipelineConfig)
        {
            // Rejected before any activation, because Activate reads _handlerConfig on its first
            // line.
            if (config == null)
                throw new TechnicalException(Resources.ResourceManager.GetString("UnExistentHandler", Thread.CurrentThread.CurrentCulture));

            _handlerConfig = config;
            _pipelineConfig = pipelineConfig;

            if (_handlerConfig.ShareInstance)
                _globalHandler = Activate(true);
            else
                Activate(true);
        }

        /// <summary>
        /// Builds the HandlerConfig from the raw XML node instead of receiving one, and does no
        /// null check of its own.
        /// </summary>
        public PipelineStage(XmlNode config, XmlNode pipelineConfig)
        {
            _handlerConfig = new HandlerConfig(config);
            _pipelineConfig = pipelineConfig;

            if (_handlerConfig.ShareInstance)
                _globalHandler = Activate(true);
            else
                Activate(true);
        }

        private object Activate(bool validateInterface)
        {
            object instance = null;
            try
            {
                // Any failure here, such as a type without a parameterless constructor, is
                // rewrapped with the handler's type and name.
                instance = Activator.CreateInstance(_handlerConfig.HandlerType);
            }
            catch (Exception e)
            {
                throw new TechnicalException(string.Format(
                    Resources.ResourceManager.GetString("UnableToLoadHandler", Thread.CurrentThread.CurrentCulture), _handlerConfig.HType,
                    _handlerConfig.Name), e);
            }

            try
            {
                // Stage XML takes precedence over the handler's default config. If the instance is
                // not an IPipeline, the cast gives null and the resulting exception is reported as
                // UnableToInitializeHandler.
                if (_pipelineConfig == null)
                    (instance as IPipeline).Initialize(_handlerConfig.Config);
                else
                    (instance as IPipeline).Initialize(_pipelineConfig);
            }
            catch (Exception e)
            {
                throw new TechnicalException(string.Format(
                    Resources.ResourceManager.GetString("UnableToInitializeHandler", Thread.CurrentThread.CurrentCulture), _handlerConfig.Name), e);
            }

            // Only the constructors pass true; GetHandlerInstance passes false, so per-call
            // instances skip this check.
            if (validateInterface)
            {
                switch (_handlerConfig.ActivationMode)
                {
                    case HandlerActivationMode.After:
                        if (!(instance is IPipelineAfterHandler))
                            throw new TechnicalException(string.Format(Resources.ResourceManager.GetString("BadInterfaceHandler", Thread.CurrentThread.CurrentCulture),
                                _handlerConfig.Name));
                        break;
                    case HandlerActivationMode.Before:
                        if (!(instance is IPipelineBeforeHandler))
                            throw new TechnicalException(string.Format(Resources.ResourceManager.GetString("BadInterfaceHandler", Thread.CurrentThread.CurrentCulture),
                                _handlerConfig.Name));
                        break;
                    // Both interfaces are required, so a handler implementing only one of them is
                    // rejected.
                    case HandlerActivationMode.BeforeAndAfter:
                        if ((!(instance is IPipelineBeforeHandler)) ||
                             (!(instance is IPipelineAfterHandler)))
                            throw new TechnicalException(string.Format(Resources.ResourceManager.GetString("BadInterfaceHandler", Thread.CurrentThread.CurrentCulture),
                                _handlerConfig.Name));
                        break;
                    case HandlerActivationMode.StateFull:
                        if (!(instance is IPipelineStatefullHandler))
                            throw new TechnicalException(string.Format(Resources.ResourceManager.GetString("BadInterfaceHandler", Thread.CurrentThread.CurrentCulture),
                                _handlerConfig.Name));
                        break;
                    // Any other activation mode is accepted without an interface check.
                    default:
                        break;
                }
            }

            return instance;
        }

        public object GetHandlerInstance()
        {
            // With ShareInstance false, three calls produce three separately created and
            // initialized handlers; with it true, all three return the same object.
            if (_handlerConfig.ShareInstance)
                return _globalHandler;
            else
                return Activate(false);
        }

        public HandlerConfig HConfig
        {
            get { return _handlerConfig; }
        }

        public XmlNode PipelineConfig
        {
            get { return _pipelineConfig; }
        }

        /// <summary>
        /// Uses the same precedence as Activate, so it is the node the handler was initialized
        /// with.
        /// </summary>
        public XmlNode EfectiveConfig
        {
            get
            {
                if (_pipelineConfig == null)
                    return _handlerConfig.Config;
                else
                    return _pipelineConfig;
            }

        }
    }
}
