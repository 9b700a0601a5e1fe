using System;
using System.Reflection;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Pipeline;
using Qframework.Common;

namespace Qframework.BackEnd.Pipeline
{
    /// <summary>
    /// Implementa um container de informações da ação de serviço.    
    /// </summary>
    public class ServiceActionInfo
    {
        private ActionInfo _actInfo;
        /// <summary>
        /// Informações da ação de serviço que será publicada.
        /// </summary>
        public ActionInfo ActionInf
        {
            get { return _actInfo; }
            set { _actInfo = value; }
        }

        private bool _debugMode;

        /// <summary>
        /// Verifica se o caso de uso está em modo de depuração.
        /// </summary>
        public bool DebugMode
        {
            get { return _debugMode; }
            set { _debugMode = value; }
        }

        private bool _traceMode;

        /// <summary>
        /// Verifica se o caso de uso está em modo de trace.
        /// </summary>
        public bool TraceMode
        {
            get { return _traceMode; }
            set { _traceMode = value; }
        }
	
        private Type _reqType;

        /// <summary>
        /// Tipo de usado como requisição.
        /// </summary>
        public Type RequestType
        {
            get { return _reqType; }
            set { _reqType = value; }
        }

        private Type _respType;
	
        /// <summary>
        /// Tipo usado como resposta.
        /// </summary>
        public Type ResponseType
        {
            get { return _respType; }
            set { _respType = value; }
        }

        private Type _actionType;

        /// <summary>
        /// Type whose method, given by MethodInfo, runs the action.
        /// </summary>
        public Type BusinessActionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        private MethodInfo _mi;
        /// <summary>
        /// Informações do método a ser executado.
        /// </summary>
        public MethodInfo MethodInfo
        {
            get { return _mi; }
            set { _mi = value; }
        }

        /// <summary>
        /// Verifica se está no modo de depuração
        /// </summary>
        /// <returns>True: Está no modo de depuração</returns>
        public bool IsInDebugMode()
        {
            return DebugMode;
        }

        /// <summary>
        /// Nome da ação a ser usada para publicação em URLs
        /// </summary>
        public string ActionName
        {
            get
            {
                return ActionInf.Name;
            }
        }

        /// <summary>
        /// Entra em modo de depuração
        /// </summary>
        public void EnterDebugMode()
        {
            DebugMode = true;
        }

        /// <summary>
        /// Sai do modo de depuração
        /// </summary>
        public void ExitDebugMode()
        {
            DebugMode = false;
        }

        /// <summary>
        /// Entra no modo de rastreamento
        /// </summary>
        public void EnterTraceMode()
        {
            TraceMode = true;
        }

        /// <summary>
        /// Sai do modo de rastreamento
        /// </summary>
        public void ExitTraceMode()
        {
            TraceMode = false;
        }
    }
}
