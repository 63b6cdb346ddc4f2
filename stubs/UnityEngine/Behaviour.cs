// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool live;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Refresh();
            }
        }

        // Sends OnEnable/OnDisable when "awake, enabled and active in hierarchy" changes.
        internal void Refresh()
        {
            bool should = !destroyed && awoken && isEnabled && go != null && go.activeInHierarchy;
            if (should == live) return;
            live = should;
            Host.Send(this, should ? "OnEnable" : "OnDisable");
        }
    }
}
