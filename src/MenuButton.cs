/*
 * Gaze-style menu button. Cursor enter and exit start a timed lerp of an Image's fillAmount toward
 * full or empty, and Update calls AccionBoton when a fill toward full completes. Progress is
 * frozen while ControlCursor reports an option already chosen. Subclasses extend Start and
 * override AccionBoton to give each button its effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    public ControlCursor controlCursor;
    public bool usarEnPausa;

    protected Image imagenBtn;

    float finalAmount;
    float velocidad = 0.25f;
    bool isLerping;
    float timeStartedLerping;
    float startAmount;
    float multPausa = 1.0f;

    protected FadeScreen screenFader;

    protected virtual void Start()
    {
        // Takes the second Image found when walking up from this object, so at least two Images
        // must exist in this object and its parents.
        imagenBtn = GetComponentsInParent<Image>()[1];
        screenFader = FindObjectOfType<FadeScreen>();
        if (usarEnPausa)
        {
            // The 10000 multiplier makes a lerp finish almost at once. At speed 0.7, completion
            // takes about 1/7000 s, so in practice it completes on the next Update.
            multPausa = 10000.0f;
        }
    }

    public void OnCursorStay()
    {
        finalAmount = 1.0f;
        velocidad = 0.7f;
        isLerping = true;
        startAmount = imagenBtn.fillAmount;
        timeStartedLerping = Time.time;
    }

    public void OnCursorExit()
    {
        finalAmount = 0.0f;
        velocidad = 3.65f;
        isLerping = true;
        startAmount = imagenBtn.fillAmount;
        timeStartedLerping = Time.time;
    }

    public void ForzarModoPausa(bool isEnPausa)
    {
        usarEnPausa = isEnPausa;
        multPausa = 1.0f;
        if (usarEnPausa)
        {
            multPausa = 10000.0f;
        }
    }

    protected virtual void AccionBoton()
    {

    }

    void Update()
    {
        if (isLerping && !controlCursor.IsOpcionEscogida())
        {
            float timeSinceStarted = Time.time - timeStartedLerping;
            // Progress is elapsed time times speed. A fill at 0.7 takes about 1.43 s and an empty
            // at 3.65 takes about 0.27 s, even when starting from a partial fill. Lerp clamps the
            // value, so fillAmount never overshoots.
            float percentageComplete = timeSinceStarted * velocidad * multPausa;
            imagenBtn.fillAmount = Mathf.Lerp(startAmount, finalAmount, percentageComplete);

            if (percentageComplete >= 1.0f)
            {
                // Only a completed fill toward 1 triggers the action; a completed empty just stops
                // the lerp.
                if (finalAmount > 0.0f)
                {
                    AccionBoton();
                }
                isLerping = false;
            }
        }
    }
}
