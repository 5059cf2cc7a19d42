/*
 * Back button that leads from a ticket to the level list and can also be reached with the Escape
 * key. It is enabled when a ticket reaches its place or the info side is hidden. It is disabled
 * when scratching starts, when no ticket is spawned, or while the info side is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BackButton : MonoBehaviour, IPointerClickHandler {

    public delegate void GUIMovements();
    public static event GUIMovements GUIBackToLevels;
    public static event GUIMovements GUIBackFalseAttempt;
    public Button myButton;

    void Start()
    {
        myButton = GetComponent<Button>();
    }
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (myButton.interactable)
            {
                // Escape goes through the same path as a tap; while the button is disabled it
                // raises GUIBackFalseAttempt instead.
                OnPointerClick(new PointerEventData(EventSystem.current));

            }

            else if (GUIBackFalseAttempt != null)
            {
                GUIBackFalseAttempt();
            }
        }
    }

    void OnEnable()
    {
        Ticket.TicketOnPosition += EnableButton;
        ScratchTracker.onScratchStart += DisableButton;
        TicketSpowner.EndOfSponwing += DisableButton;
        NewLevelMessage.BackToLevels += BackToNewLevel;
        InfoButton.InfoButtonPush += InfoButtonPush;
    }

    void OnDisable()
    {
        Ticket.TicketOnPosition -= EnableButton;
        ScratchTracker.onScratchStart -= DisableButton;
        TicketSpowner.EndOfSponwing -= DisableButton;
        NewLevelMessage.BackToLevels -= BackToNewLevel;
        InfoButton.InfoButtonPush -= InfoButtonPush;
    }

    void InfoButtonPush(bool infoOn)
    {
        if (infoOn) DisableButton();
        else EnableButton();
    }

    void EnableButton()
    {
        myButton.interactable = true;
    }

    void DisableButton()
    {
        myButton.interactable = false;
    }

    void BackToNewLevel()
    {
        // Raised whether or not the button is interactable, unlike a click.
        if (GUIBackToLevels != null) GUIBackToLevels();
        DisableButton();
    }

    public void OnPointerClick(PointerEventData data)
    {
        // A click on a disabled button raises nothing but still leaves the button disabled.
        if (GUIBackToLevels != null && myButton.interactable) GUIBackToLevels();
        DisableButton();
    }
    
}
