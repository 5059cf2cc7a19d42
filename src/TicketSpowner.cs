/*
 * Creates the ticket for the chosen level. LevelLoad picks the prefab by level ID minus one, and
 * going back to the levels clears it. A later level-check or UI-loaded event then either
 * instantiates the prefab at this object's position and rotation or, when no prefab is chosen,
 * raises EndOfSponwing instead.
 */
using UnityEngine;

public class TicketSpowner : MonoBehaviour {
    public delegate void SpownerMessage();
    public static event SpownerMessage EndOfSponwing;
    public GameObject[] tickets;
    GameObject ticketPrefab;
    public static Ticket currentTicket;
	// Use this for initialization
	void Start () {
	}
	
    void OnEnable()
    {
        NewLevelMessage.LevelCheckComplete += Spown;
        GameUI.GameUILoaded += Spown;
        BackButton.GUIBackToLevels += UnsetTicket;
        LevelButton.LevelLoad += SetTicket;
    }

    void OnDisable()
    {
        NewLevelMessage.LevelCheckComplete -= Spown;
        GameUI.GameUILoaded -= Spown;
        BackButton.GUIBackToLevels -= UnsetTicket;
        LevelButton.LevelLoad -= SetTicket;
    }

    void SetTicket(int levelID)
    {
        ticketPrefab = tickets[levelID-1];
    }

    void UnsetTicket()
    {
        ticketPrefab = null;
    }

    void Spown()
    {
        if (ticketPrefab != null)
        {
            System.GC.Collect();
            currentTicket = ((GameObject)Instantiate(ticketPrefab, transform.position, transform.rotation)).GetComponent<Ticket>();
        }
        else if (EndOfSponwing != null)
        {
            EndOfSponwing();
        }
    }
}
