namespace Fennorix.Steps.RunTime.StepExecutionPoints
{
    /// <summary>
    /// Read-only decimal values, one per step kind, naming the execution point each step charges. A
    /// step picks its value in SetExecutionPoints and stores it in CurrentExecutionPoints; for
    /// example, mail steps always use SendMailInitial. Members ending in Initial apply when a step
    /// starts, and the Response members apply to task replies. The VariablePerSecond members are
    /// kept separate from their Initial counterparts, so both built-in integration and script
    /// execution expose two values each. Decimal keeps fractional values exact in base ten. Adding
    /// a step kind means adding a member here and in every implementation.
    /// </summary>
    public interface IStepExecutionPoints
    {
        /// <summary>
        /// Punto de ejecución para tarea interactiva y Contenedor de Tareas
        /// </summary>
        decimal InteractiveTaskInitial { get; }
        /// <summary>
        /// Punto de ejecución para tarea de usuario notificación
        /// </summary>
        decimal UserNotificationInitial { get; }
        /// <summary>
        /// Punto de ejecución de una actividad de llamada
        /// </summary>
        decimal CallActivityInitial { get; }
        /// <summary>
        /// Punto de ejecución de subproceso embebido en el diagrama
        /// </summary>
        decimal SubProcessInitial { get; }
        /// <summary>
        /// Punto de ejecución de tarea de fórmula que calcula el resultado de una fórmula en JavaScript
        /// </summary>
        decimal FormulaTaskInitial { get; }
        /// <summary>
        /// Punto de ejecución para envío de correo
        /// </summary>
        decimal SendMailInitial { get; }
        /// <summary>
        /// Punto de ejecución de bot uibot
        /// </summary>
        decimal BotExecutionInitial { get; }
        /// <summary>
        /// Punto de ejecución del inicio del proceso
        /// </summary>
        decimal StartProcessInitial { get; }
        /// <summary>
        /// Punto de ejecución para eventos intermedios
        /// </summary>
        decimal IntermediateEventInitial { get; }
        /// <summary>
        /// Punto de ejecución para eventos finales
        /// </summary>
        decimal EndEventInitial { get; }
        /// <summary>
        /// Punto de ejecución para eventos intermedios temporizador
        /// </summary>
        decimal TimerIntermediateEventInitial { get; }
        /// <summary>
        /// Punto de ejecución para una puerta de enlace
        /// </summary>
        decimal GatewayInitial { get; }
        /// <summary>
        /// Punto de ejecución para una conciliación de artefactos
        /// </summary>
        decimal ArtifactsInitial { get; }
        /// <summary>
        /// Punto de ejecución para respuesta de tarea
        /// </summary>
        decimal InteractiveTaskResponse { get; }
        /// <summary>
        /// Punto de ejecución para respuesta de tarea de invitados
        /// </summary>
        decimal InteractiveGuestTaskResponse { get; }
        /// <summary>
        /// Punto de ejecución para inicio de proceso de invitados
        /// </summary>
        decimal StartGuestProcessInitial { get; }
        /// <summary>
        /// Punto de ejecución para una integración incorporada: Gestión de archivos V2
        /// </summary>
        decimal BuiltInIntegrationExecutionInitial { get; }
        /// <summary>
        /// Punto de ejecucion de control de variables por segundo
        /// </summary>
        decimal BuiltInIntegrationExecutionVariablePerSecond { get; }
        /// <summary>
        /// Punto de ejecución de una integración incorporada: Welsato
        /// </summary>
        decimal WelsatoInitial { get; }
        /// <summary>
        /// Punto de ejecución de una integración incorporada: JavaScript
        /// </summary>
        decimal ScriptExecutionInitial { get; }
        /// <summary>
        /// Punto de ejecución de una control de variables por segundo de una integración incorporada: JavaScript
        /// </summary>
        decimal ScriptExecutionVariablePerSecond { get; }
    }
}
