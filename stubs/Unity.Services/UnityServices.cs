// Stands in for Unity.Services.Core.UnityServices (the host's services are not rebuilt: init completes at once).
using System.Threading.Tasks;

namespace Unity.Services.Core
{
    public static class UnityServices
    {
        public static Task InitializeAsync()
        {
            return Task.CompletedTask;
        }
    }
}
