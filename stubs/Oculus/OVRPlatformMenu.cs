// Stand-in for the Oculus utilities: OVRPlatformMenu, the back button's short and long press.
using UnityEngine;

public class OVRPlatformMenu : MonoBehaviour
{
    public enum eBackButtonAction { NONE, SHORT_PRESS, LONG_PRESS }

    const float longPressTime = 0.75f;
    bool holding, longSent;
    float heldFor;

    protected virtual void Update()
    {
        if (HandleBackButtonState() == eBackButtonAction.LONG_PRESS) ShowGlobalMenu();
    }

    // Counts real (unscaled) time so that the pause's tiny time scale does not matter.
    protected eBackButtonAction HandleBackButtonState()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            (holding, longSent, heldFor) = (true, false, 0f);
            return eBackButtonAction.NONE;
        }
        if (!holding) return eBackButtonAction.NONE;
        if (Input.GetKey(KeyCode.Escape))
        {
            heldFor += Time.unscaledDeltaTime;
            if (longSent || heldFor < longPressTime) return eBackButtonAction.NONE;
            longSent = true;
            return eBackButtonAction.LONG_PRESS;
        }
        holding = false;
        return longSent ? eBackButtonAction.NONE : eBackButtonAction.SHORT_PRESS;
    }

    protected void ShowGlobalMenu() => Debug.Log("OVRPlatformMenu: the headset's platform menu opens.");
}
