/*
 * Lists four step kinds; StartEvent is the default value zero.
 */
namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared
{
    public enum FennorixStepType
    {
        StartEvent,
        UserTask,
        Start,
        Step
    }
}
