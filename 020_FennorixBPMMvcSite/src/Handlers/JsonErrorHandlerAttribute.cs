#region using

using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc;
using System;
using System.Web;
using System.Web.Mvc;

#endregion using

namespace Fennorix.BPM.Mvc.Site.Handlers
{
    /// <summary>
    /// Représente un gestionnaire d'exceptions à l'échange JSON.
    /// </summary>
    public sealed class JsonErrorHandlerAttribute : FilterAttribute, IExceptionFilter
    {
        #region Fields

        /// <summary>
        /// Indique s'il faut utiliser le message original de l'exception.
        /// </summary>
        private bool useOriginalExceptionMessage;

        #endregion Fields

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="useOriginalExceptionMessage">
        /// Indique s'il faut utiliser le message de l'exception d'origine.
        /// </param>
        public JsonErrorHandlerAttribute(bool useOriginalExceptionMessage = false) : base()
        {
            // When true, the reply carries the message of the exception actually thrown, bypassing
            // every replacement below, including the generic technical message.
            this.useOriginalExceptionMessage = useOriginalExceptionMessage;
        }

        #region Methods

        /// <summary>
        /// Méthode de traitement automatique des exceptions levées.
        /// </summary>
        /// <param name="filterContext">Contexte du filtre MVC.</param>
        public void OnException(ExceptionContext filterContext)
        {
            // On récupère l'exception et on prépare un message afin d'assurer
            // la communication du message vers le reste de l'application.
            Exception exception = filterContext.Exception;

            // Si l'exception n'est pas de type FunctionalException, on sait
            // d'avance qu'il s'agit d'une exception technique.
            if (!(exception is FunctionalException))
            {
                // Si l'exception est de type TechnicalException, on transforme
                // le message de l'exception afin de ne pas dévoiler d'informations
                // sensibles.
                if (exception is TechnicalException)
                {
                    // The technical exception is neither traced nor kept as inner exception here,
                    // so only the generic message reaches the client.
                    exception = new Exception(Qframework.Web.Mvc.Properties.Resources.TechnicalErrorMessage);
                }
                // Sinon, si l'exception n'est ni de type FunctionalException ni
                // de type TechnicalException, elle n'est pas sensé arriver.
                else
                {
                    // On trace l'exception.
                    Tracer.Instance.Trace(exception);

                    // On souhaite cependant remonter une information utile en cas
                    // de type HttpRequestValidationException. On traite donc cette
                    // erreur de façon spécifique.
                    if (exception is HttpRequestValidationException)
                    {
                        // This specific message is shown even with debugging off; the original
                        // exception stays attached as inner exception.
                        exception = new TechnicalException(Fennorix.BPM.Mvc.Site.Properties.Resources.HttpRequestValidationExceptionMessage, exception);
                    }
                    // Si le site est en production, le message de l'exception va être
                    // altéré afin de ne pas dévoiler d'informations sensibles.
                    else if (!filterContext.HttpContext.IsDebuggingEnabled)
                    {
                        // With debugging enabled, other unexpected exceptions keep their own
                        // message. FunctionalException messages pass through unchanged.
                        exception = new TechnicalException(Qframework.Web.Mvc.Properties.Resources.UnknownErrorMessage, exception);
                    }
                }
            }

            // On indique à l'interface client que l'exception a été gérée.
            filterContext.ExceptionHandled = true;

            // On prépare un JsonResult contenant le détail de l'exception.
            filterContext.Result = new JsonNetResult
            {
                Data = new JsonResultViewModel
                {
                    Result = JsonResultType.Error,
                    Message = this.useOriginalExceptionMessage ? filterContext.Exception.Message : exception.Message
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }
        #endregion Methods
    }
}
