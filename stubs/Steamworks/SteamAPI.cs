// Stand-in for the Steam client API: start-up, shutdown and the queue of callback results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamAPI
    {
        private static AppId_t appId;
        private static readonly List<object> callbacks = new List<object>();
        private static readonly List<Action> queue = new List<Action>();

        internal static ulong GameId => (ulong)new CGameID(appId);

        public static bool RestartAppIfNecessary(AppId_t unOwnAppID)
        {
            appId = unOwnAppID;
            return false;
        }

        public static bool Init()
        {
            return true;
        }

        public static void RunCallbacks()
        {
            Action[] due = queue.ToArray();
            queue.Clear();
            foreach (Action deliver in due)
                deliver();
        }

        public static void Shutdown()
        {
            callbacks.Clear();
            queue.Clear();
            SteamInput.UnplugVirtualController();
            SteamUtils.ClearGamepadText();
        }

        internal static void Register(object callback)
        {
            callbacks.Add(callback);
        }

        internal static void Queue<T>(T result)
        {
            queue.Add(() =>
            {
                foreach (Callback<T> callback in callbacks.OfType<Callback<T>>().ToArray())
                    callback.Dispatch(result);
            });
        }
    }
}
