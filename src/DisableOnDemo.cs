/*
 * When the demo flag in GConfig is set, disables every AbstractMenuButton on this object each time
 * it is enabled.
 */
using UnityEngine;

public class DisableOnDemo : MonoBehaviour
{
    public void OnEnable()
    {
        if (GConfig.I.demoEnabled)
        {
            foreach (var menu_button in this.GetComponents<AbstractMenuButton>())
            {
                menu_button.SetInteractable(false, false);
            }
        }
    }

}
