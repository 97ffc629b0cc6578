/*
 * Runs a main-menu button. Pointer enter and exit grow and shrink an optional child named Glow,
 * and pointer down sends the click to MainMenuController according to the button's name. Start
 * finds the menu controller on the object named MainCanvas and hides the glow at zero scale. The
 * handlers are virtual, so a subclass can override them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    public float animation_time_fast = 0.2f;
    private Transform glow;

    private MainMenuController _menuController;

    // Use this for initialization
    public virtual void Start()
    {
        _menuController = GameObject.Find("MainCanvas").GetComponent<MainMenuController>();

        if (transform.FindChild("Glow"))
        {
            glow = transform.FindChild("Glow"); glow.localScale = Vector3.zero;
        }
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        if (glow)
        {
            glow.DOScale(1f, animation_time_fast);
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (glow)
        {
            glow.DOScale(0f, animation_time_fast);
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // Only objects tagged MenuButtons react, and the object name selects the action, so
        // renaming a button in the scene drops its action. Options, Controllers and Credits pass
        // the method to call when the shared transition completes.
        if (gameObject.tag == "MenuButtons")
        {
            if (gameObject.name == "Play")
            {
                _menuController.OnPlay();
            }

            if (gameObject.name == "Options")
            {
                _menuController.TransitionAnimation(_menuController.OnCompleteOptions);
            }

            if (gameObject.name == "Controllers")
            {
                _menuController.TransitionAnimation(_menuController.OnCompleteControllers);
            }

            if (gameObject.name == "Quit")
            {
                _menuController.QuitGame();
            }

            if (gameObject.name == "Back")
            {
                _menuController.BackAnimation();
            }

            if (gameObject.name == "Credits")
            {
                _menuController.TransitionAnimation(_menuController.OnCompleteCredits);
            }
        }
    }
}
