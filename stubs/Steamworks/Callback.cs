// Stand-in for the Steam client API: a registered handler for one kind of callback result.
namespace Steamworks
{
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate func;

        private Callback(DispatchDelegate func)
        {
            this.func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            var callback = new Callback<T>(func);
            SteamAPI.Register(callback);
            return callback;
        }

        internal void Dispatch(T param)
        {
            func(param);
        }
    }
}
