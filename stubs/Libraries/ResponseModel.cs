// Stand-in for the RPC library's response envelope.
namespace BelteLin.RPC.Model
{
    public class ResponseModel<T>
    {
        public T DataContext { get; set; }
    }
}
