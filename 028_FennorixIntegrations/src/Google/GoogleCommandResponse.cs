/*
 * Base for command responses: it keeps the one value passed at construction and returns it through
 * GetValue.
 */
namespace Fennorix.Integrations.Google
{
    public abstract class GoogleCommandResponse<T>
    {
        private readonly T Value;

        public GoogleCommandResponse(T value)
        {
            Value = value;
        }

        public T GetValue()
        {
            return Value;
        }
    }
}
