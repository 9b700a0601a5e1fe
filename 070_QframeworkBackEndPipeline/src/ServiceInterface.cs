/*
 * Builds and serves a static registry of service actions read from the "actions" configuration
 * section, and routes requests for those actions into the pipeline dispatcher.
 * InitServiceInterface fills two parallel structures, an array of ServiceActionInfo and a
 * name-to-index dictionary, resolving each action's type and entry-point method by reflection. The
 * lookup methods need that initialization first and throw TechnicalException before it.
 * DispatchAction adjusts the thread's UI culture, calls PipelineDispatcher.Instance.Dispatch and
 * rewraps non-functional failures. InitServiceReceivers initializes, applies receiver settings,
 * publishes Remoting actions and starts that receiver; StopServiceReceivers stops it and clears
 * the initialized flag so a later init rebuilds everything.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Xml;

using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.BackEnd.Pipeline.Properties;

namespace Qframework.BackEnd.Pipeline
{
    /// <summary>
    /// Defines main return codes for service actions
    /// </summary>
    public enum ActionTraceCode { 

        /// <summary>
        /// Action Start
        /// </summary>
        Start, 

        /// <summary>
        /// Action Exception
        /// </summary>
        Exception, 

        /// <summary>
        /// Action Finish
        /// </summary>
        Finish, 

        /// <summary>
        /// Action Info
        /// </summary>
        Info 
    };

    //*********************************************************************
    //*********************************************************************

    /// <summary>
    /// Defines the main configuration class for services
    /// </summary>
    public class ServiceInterface
    {
        #region Class Members

        /// <summary>
        /// One entry per enabled action, in configuration order; the position of each entry is the
        /// value stored for its name in actionsHT.
        /// </summary>
        private static ServiceActionInfo[] actionsInfo;

        /// <summary>
        /// Maps action name to its index in actionsInfo; the dictionary's Add throws on a repeated
        /// name during initialization.
        /// </summary>
        private static Dictionary<string, int> actionsHT;

        /// <summary>
        /// Set only at the very end of InitServiceInterface and cleared by StopServiceReceivers;
        /// the lookup methods check it before touching actionsHT.
        /// </summary>
        private static bool initialized;

        /// <summary>
        /// Section-wide default read from the actions element; GetActionInfo uses it when an action
        /// node has no publishMethod attribute of its own.
        /// </summary>
        private static string publishMethod;

        /// <summary>
        /// Section-wide culture default, used by GetActionInfo when an action has no culture
        /// attribute.
        /// </summary>
        private static string throughUICulture;

        /// <summary>
        /// Section-wide traceMode default passed to each action that does not set its own.
        /// </summary>
        private static string traceMode;

        /// <summary>
        /// Section-wide hashKey default passed to each action that does not set its own.
        /// </summary>
        private static string hashKey;

        /// <summary>
        /// Read from appSettings "useCurrentCultureAsUI"; when true, DispatchAction copies
        /// CurrentCulture into CurrentUICulture.
        /// </summary>
        private static bool useCurrentCultureAsUI;

        /// <summary>
        /// Read from appSettings "changeUICulture"; applied after useCurrentCultureAsUI in
        /// DispatchAction, so it wins when both are set.
        /// </summary>
        private static string throughChgUICulture;

        /// <summary>
        /// Set from the actions element's "enableCaching" attribute, which defaults to true when
        /// absent.
        /// </summary>
        private static bool enableCaching;
        #endregion // Class Members

        //*********************************************************************
        //*********************************************************************

        #region Properties

        //************************************************

        /// <summary>
        /// Enable/Disable Cache throughout the application
        /// </summary>
        public static bool EnableCaching
        {
            get { return enableCaching; }
            set { enableCaching = value; }
        }

        #endregion Properties

        //*********************************************************************
        //*********************************************************************

        #region Methods

        //************************************************

        /// <summary>
        /// Check action is registered
        /// </summary>
        /// <param name="actionName">Action name</param>
        /// <returns>
        /// <b>true</b> if action is registered, otherwise <b>false</b>
        /// </returns>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Not initialized yet</exception>
        public static bool IsActionRegistered(string actionName)
        {
            if (!initialized)
                throw new TechnicalException(Resources.ResourceManager.GetString("NotInitialized", Thread.CurrentThread.CurrentCulture));

            // Dictionary.ContainsKey throws ArgumentNullException for a null name instead of
            // returning false.
            return actionsHT.ContainsKey(actionName);
        }

        //************************************************

        /// <summary>
        /// Reload an action configuration
        /// </summary>
        /// <param name="actionName">Action Name</param>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Not initialized yet</exception>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Action configuration not found</exception>
        public static void ReloadAction(string actionName)
        {
            // Rebuilds one action's reflection data from the current configuration and stores it
            // at the same index, so indexes handed out earlier stay valid.
            if (!initialized)
                throw new TechnicalException(Resources.ResourceManager.GetString("NotInitialized", Thread.CurrentThread.CurrentCulture));

            if (!actionsHT.ContainsKey(actionName))
                throw new TechnicalException(String.Format(Resources.ResourceManager.GetString("ActionNotFound", Thread.CurrentThread.CurrentCulture), actionName));

            // GetActionInfo returns null when the configuration no longer contains a node with
            // this name, which is reported as not found.
            ActionInfo tmpAction = GetActionInfo(actionName);
            if (tmpAction == null)
                throw new TechnicalException(String.Format(Resources.ResourceManager.GetString("ActionNotFound", Thread.CurrentThread.CurrentCulture), actionName));

            // If the type or method cannot be resolved, GetServiceActionInfo throws before this
            // assignment runs, leaving the previous entry in place.
            actionsInfo[actionsHT[actionName]] = GetServiceActionInfo(tmpAction);
        }

        //************************************************

        /// <summary>
        /// Get service action info
        /// </summary>
        /// <param name="actionName">Action name</param>
        /// <returns>The service action info class</returns>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">The service interface is not still initialized</exception>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Action not found</exception>
        public static ServiceActionInfo GetServiceActionInfo(string actionName)
        {
            if (!initialized)
                throw new TechnicalException(Resources.ResourceManager.GetString("NotInitialized", Thread.CurrentThread.CurrentCulture));

            if (!actionsHT.ContainsKey(actionName))
                throw new TechnicalException(String.Format(Resources.ResourceManager.GetString("ActionNotFound", Thread.CurrentThread.CurrentCulture), actionName));

            return actionsInfo[actionsHT[actionName]];
        }

        //************************************************

        /// <summary>
        /// Get service action index (Position)
        /// </summary>
        /// <param name="actionName">Action name</param>
        /// <returns>The index</returns>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Service Interface not initialized</exception>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Action not found</exception>
        public static int GetServiceActionindex(string actionName)
        {
            if (!initialized)
                throw new TechnicalException(Resources.NotInitialized);

            // The name must be registered; the returned value indexes actionsInfo and is accepted
            // by the int overload of GetServiceActionInfo.
            if (!actionsHT.ContainsKey(actionName))
                throw new TechnicalException(String.Format(Resources.ActionNotFound, actionName));

            return actionsHT[actionName];
        }

        //************************************************

        /// <summary>
        /// Get service action info
        /// </summary>
        /// <param name="actionIdx">Action identifier</param>
        /// <returns>The service action info class</returns>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">The service interface is not still initialized</exception>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Action not found</exception>
        public static ServiceActionInfo GetServiceActionInfo(int actionIdx)
        {
            if (!initialized)
                throw new TechnicalException(Resources.ResourceManager.GetString("NotInitialized", Thread.CurrentThread.CurrentCulture));

            // actionsHT.Count equals the number of entries added to actionsInfo, so with three
            // actions indexes 0 to 2 pass and 3 throws.
            if (actionIdx < 0 || actionIdx >= actionsHT.Count)
                throw new TechnicalException(String.Format(Resources.ResourceManager.GetString("ActionNotFound", Thread.CurrentThread.CurrentCulture), actionIdx));

            return actionsInfo[actionIdx];
        }

        //************************************************

        /// <summary>
        /// Dispatch Action
        /// </summary>
        /// <param name="request">Action request</param>
        /// <param name="actionName">Action name</param>
        /// <returns>Action reponse</returns>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Cannot find the action</exception>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Unexpected error caught while dispatching the action</exception>
        /// <exception cref="Qframework.Common.Exceptions.FunctionalException">Catch the functional exceptions</exception>
        public static object DispatchAction(object request, string actionName)
        {
            // An unknown name throws here, before any culture change or pipeline work.
            if (!actionsHT.ContainsKey(actionName))
                throw new TechnicalException(String.Format(Resources.ResourceManager.GetString("ActionNotFound", Thread.CurrentThread.CurrentCulture), actionName));

            int action = actionsHT[actionName];
            // A fresh identifier per call, handed to the dispatcher so every pipeline handler of
            // this request sees the same action id.
            Guid operationId = Guid.NewGuid();
            ServiceActionInfo actionInfo = actionsInfo[action];

            // Breaks into an attached debugger when the action's DebugMode is set.
            if (actionInfo.DebugMode)
                Debugger.Break();

            #region Culture
            // Order matters: with CurrentCulture es-ES and changeUICulture "en-US", the UI culture
            // first becomes es-ES and then en-US.
            if (useCurrentCultureAsUI)
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            // CultureInfo.GetCultureInfo throws for an unknown culture name; this happens outside
            // the try block, so that exception reaches the caller unwrapped.
            if (!String.IsNullOrEmpty(throughChgUICulture))
                Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(throughChgUICulture);
            #endregion Culture

            try
            {
                return PipelineDispatcher.Instance.Dispatch(request, operationId, actionName);
            }
            catch (FunctionalException)
            {
                //already a Functional Exception
                //just rethrow it to remoting and webservices bridges that this is a functional
                //error
                throw;
            }
            catch (Exception ex)
            {
                // The message names the action from its configuration, not the exception text.
                string message = String.Format(Resources.ResourceManager.GetString("ActionError", Thread.CurrentThread.CurrentCulture), actionInfo.ActionInf.Name);

                // Only exceptions that are not already TechnicalException are traced here, with
                // the original exception attached.
                if (!(ex is TechnicalException))
                    Tracer.Instance.Trace(message, ex);

                // The thrown exception carries no inner exception, so callers receive only the
                // action-level message.
                throw new TechnicalException(message, false);
            }
        }

        //************************************************

        /// <summary>
        /// Init Service Interface
        /// </summary>
        public static void InitServiceInterface()
        {
            // Makes repeated calls no-ops until StopServiceReceivers resets the flag.
            if (!initialized)
            {
                // The handler registry and the pipeline registry are loaded before any action is
                // read.
                PipelineHandlerConfigCache.InitInstance(BackEndConfiguration.Instance.GetSection("actionHandlersRegistry"));
                PipelineConfigCache.InitInstance(BackEndConfiguration.Instance.GetSection("pipelinesRegistry"));

                int numActions = 0;

                // First pass only counts enabled actions to size the array; for four child nodes
                // where one is a comment and one has enabled="false", numActions is 2.
                foreach (XmlNode action in BackEndConfiguration.Instance.GetSection("actions"))
                {
                    if (!(action is XmlComment))
                        if (XmlHelper.GetAttributeValue(action, "enabled", true))
                            numActions++;
                }

                // With no enabled actions initialization fails and the initialized flag stays
                // false.
                if (numActions == 0)
                    throw new TechnicalException(Resources.ResourceManager.GetString("NoActionsDefined", Thread.CurrentThread.CurrentCulture));

                actionsInfo = new ServiceActionInfo[numActions];
                actionsHT = new Dictionary<string, int>();
                int currentActionIdx = 0;

                XmlNode config = BackEndConfiguration.Instance.GetSectionSingleNode("actions");

                // Section-level settings are read before the second pass because GetActionInfo
                // uses them as fallbacks.
                EnableCaching = XmlHelper.GetAttributeValue(config, "enableCaching", true);
                publishMethod = XmlHelper.GetAttributeValue(config, "publishMethod");
                throughUICulture = XmlHelper.GetAttributeValue(config, "culture");
                traceMode = XmlHelper.GetAttributeValue(config, "traceMode");
                hashKey = XmlHelper.GetAttributeValue(config, "hashKey");

                // Second pass assigns consecutive indexes in the same order the first pass
                // counted, so each enabled action gets the next free slot.
                foreach (XmlNode action in config)
                {
                    if (!(action is XmlComment))
                        if (XmlHelper.GetAttributeValue(action, "enabled", true))
                        {
                            // A node without a name attribute fails here with a
                            // NullReferenceException; a repeated name makes Add throw.
                            actionsHT.Add(action.Attributes["name"].InnerText, currentActionIdx);
                            ActionInfo tmpAction = GetActionInfo(action.Attributes["name"].InnerText);
                            // A type or method that cannot be resolved throws TechnicalException,
                            // aborting initialization with the flag still false, so the next call
                            // starts over.
                            actionsInfo[currentActionIdx] = GetServiceActionInfo(tmpAction);
                            currentActionIdx++;
                        }
                }

                #region culture_config
                // Convert.ToBoolean returns false for a missing setting and throws FormatException
                // for text that is not a boolean.
                useCurrentCultureAsUI = Convert.ToBoolean(ConfigurationManager.AppSettings["useCurrentCultureAsUI"]);
                throughChgUICulture = ConfigurationManager.AppSettings["changeUICulture"];
                #endregion culture_config

                // Reached only after every action resolved, so a set flag means actionsInfo is
                // fully populated.
                initialized = true;
            }
        }

        //************************************************

        /// <summary>
        /// Initialize and start service receivers configured
        /// </summary>
        /// <exception cref="Qframework.Common.Exceptions.TechnicalException">Receivers are not configured</exception>
        public static void InitServiceReceivers()
        {
            // Builds the action registry first, since publishing below iterates actionsInfo.
            InitServiceInterface();

            ReceiversConfig receivers = (ReceiversConfig)ConfigurationManager.GetSection("serviceReceivers");

            if (receivers == null)
                throw new TechnicalException(Resources.ReceiversNotConfigured);

            foreach (ReceiverElement receiver in receivers.Receivers)
            {
                // Only the Remoting case applies settings; WCF and ClassicWS entries are accepted
                // but change nothing.
                switch (receiver.ConnectionMethod)
                {
                    case Qframework.Common.ConnectionMethod.Remoting:
                        BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.Enabled = receiver.Enabled;
                        BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.Protocol = receiver.Protocol;
                        BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.Port = receiver.Port;
                        break;

                    case Qframework.Common.ConnectionMethod.WCF:
                        break;

                    case Qframework.Common.ConnectionMethod.ClassicWS:
                        break;
                }
            }

            // Prefixing a comma makes IndexOf return at least 1 wherever "Remoting" appears:
            // "Remoting,WCF" gives 1 and "WCF,Remoting" gives 5, so both publish; the match is a
            // case-sensitive substring test.
            foreach (ServiceActionInfo actionInfo in actionsInfo)
            {
                // Remoting, only remote connections 
                if (BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.Enabled)
                    if ((actionInfo.ActionInf.PublishMethod == "Remoting") || (("," + 
                            actionInfo.ActionInf.PublishMethod).IndexOf("Remoting") > 0))
                        BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.PublishAction(actionInfo);
            }

            // The receiver starts only after all matching actions are published.
            if (BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.Enabled) BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.StartService();
        }

        //************************************************

        /// <summary>
        /// Stop Services receivers
        /// </summary>
        public static void StopServiceReceivers()
        {
            if (BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.Enabled) BackEnd.Pipeline.Receivers.RemotingServiceRequestReceiver.StopService();
            
            // After this, lookups throw until InitServiceInterface runs again; the arrays
            // themselves are kept and replaced on the next init.
            initialized = false;
        }

        //************************************************

        /// <summary>
        /// Get an initialized service action info representation
        /// </summary>
        /// <param name="actionInf">Action Information</param>
        /// <returns>Action configuration</returns>
        private static ServiceActionInfo GetServiceActionInfo(ActionInfo actionInf)
        {
            // DebugMode and TraceMode start false for every newly built entry.
            ServiceActionInfo action = new ServiceActionInfo();

            action.ActionInf = actionInf;
            action.DebugMode = false;
            action.TraceMode = false;

            try
            {
                // Passing true makes Type.GetType throw when the type cannot be loaded; the
                // failure is wrapped with the action name and the original as inner exception.
                action.BusinessActionType = Type.GetType(action.ActionInf.TypeAndAssembly, true);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(String.Format(Resources.ResourceManager.GetString("CannotLoadBusinessAction", Thread.CurrentThread.CurrentCulture), action.ActionInf.TypeAndAssembly,
                    action.ActionInf.Name), ex);
            }

            try
            {
                // GetMethod returns null for a missing entry point and throws for an ambiguous
                // overload; either case, like a method with no parameters, surfaces in the catch
                // below.
                action.MethodInfo = action.BusinessActionType.GetMethod(action.ActionInf.EntryPoint);

                System.Reflection.ParameterInfo[] parameters = action.MethodInfo.GetParameters();
                // The request type is the entry point's first parameter type; any further
                // parameters are ignored.
                action.RequestType = parameters[0].ParameterType;

                action.ResponseType = action.MethodInfo.ReturnParameter.ParameterType;
            }
            catch (Exception ex)
            {
                throw new TechnicalException(String.Format(Resources.ResourceManager.GetString("CannotGetMethodInfo", Thread.CurrentThread.CurrentCulture), action.ActionInf.TypeAndAssembly,
                    action.ActionInf.Name), ex);
            }

            return action;
        }

        //************************************************

        /// <summary>
        /// Get an initialized service action info representation
        /// </summary>
        /// <param name="actionName">Action name</param>
        /// <returns>Action configuration</returns>
        private static ActionInfo GetActionInfo(string actionName)
        {
            // Returns null when no action node with this name exists, which yields a null result
            // here.
            XmlNode thisAction = BackEndConfiguration.Instance.GetActionXmlInfo(actionName);
            ActionInfo actionInfo = null;

            if (thisAction != null)
            {
                // name, type and entryPoint are required attributes; the culture, hashKey,
                // traceMode and publishMethod attributes fall back to the section defaults,
                // timeOut defaults to 0, enableCaching to false, and the node's first child is
                // passed as the action's own configuration.
                actionInfo = new ActionInfo(thisAction.Attributes["name"].InnerText, thisAction.Attributes["type"].InnerText, 
                    thisAction.Attributes["entryPoint"].InnerText,
                    XmlHelper.GetAttributeValue(thisAction, "traceMode", traceMode), 
                    XmlHelper.GetAttributeValue(thisAction, "culture", throughUICulture), 
                    XmlHelper.GetAttributeValue(thisAction, "hashKey", hashKey), 
                    XmlHelper.GetAttributeValue(thisAction, "publishMethod", publishMethod),
                    XmlHelper.GetAttributeValue(thisAction, "timeOut", 0), 
                    XmlHelper.GetAttributeValue(thisAction, "enableCaching", false), 
                    thisAction.FirstChild);
            }

            return actionInfo;
        }

        //************************************************

        /// <summary>
        /// Get actions generic information
        /// </summary>
        /// <returns>Service interface actions info</returns>
        public static ServiceActionInfo[] GetActionsInfo()
        {
            // Returns the registry array itself rather than a copy, so changes to its elements
            // affect later lookups; it is null before the first initialization.
            return actionsInfo;
        }

        //************************************************

        #endregion Methods
    }
}
