/*
 * Plays a ticket's animations in response to game-wide events and announces when the ticket is in
 * place or gone. Flipping and trashing only set Animator triggers. OnPosition raises
 * TicketOnPosition, which makes ScratchTracker ready to scratch and enables the back button.
 */
using UnityEngine;

public class Ticket : MonoBehaviour {

    public int ticketID;

    public Vector3 targetPosition;
    public Vector3 targetRotation;

    

    public delegate void TicketMove();
    public static event TicketMove TicketOnPosition;
    public static event TicketMove TicketTrashed;

    Animator anim;
    AudioSource myAudio;

    public AudioClip trashClip;
    
	// Use this for initialization
	void Start () {
        myAudio = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
	}

    void OnEnable()
    {
        InfoButton.InfoButtonPush += TurnTicket;
        PrizeMessager.MessangerNext += TrashMe;
        BackButton.GUIBackToLevels += TrashMe;
    }

    void OnDisable()
    {
        InfoButton.InfoButtonPush -= TurnTicket;
        PrizeMessager.MessangerNext -= TrashMe;
        BackButton.GUIBackToLevels -= TrashMe;
    }

    void TurnTicket(bool infoON)
    {
        if (infoON) anim.SetTrigger("TurnCard");
        else anim.SetTrigger("TurnCardBack");
    }

    void OnPosition()
    {
        if(TicketOnPosition != null) TicketOnPosition();
    }

    void TrashMe()
    {
        anim.SetTrigger("Trash");
        myAudio.clip = trashClip;
        myAudio.Play();
    }

    void OnTrashed()
    {
         if(TicketTrashed != null) TicketTrashed();

         // Removes every object in the scene tagged IconPic, not just this ticket's children,
         // before destroying the ticket itself.
         GameObject[] thePrizes = GameObject.FindGameObjectsWithTag("IconPic");
         foreach (GameObject prize in thePrizes)
         {
             Destroy(prize);
         }
        Destroy(gameObject);
    }
}
