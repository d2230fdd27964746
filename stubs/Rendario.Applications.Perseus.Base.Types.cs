// Stand-in for the Maps host program's event arguments with data. Not the host's code.
namespace Rendario.Applications.Perseus.Base.Types
{
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T data)
        {
            this.Data = data;
        }

        public T Data { get; }
    }
}
