/*
 * Measures how much of a scratch card has been cleared and moves the card through its scratch
 * states. The camera on this object renders the brush objects into its target texture.
 * UpdatePercentage copies that texture to the CPU, averages the red channel and keeps the highest
 * value seen, and EventPusher turns that value into the start and done events. The state goes
 * FLYING, then READY when the ticket is in place, then SCRATCHING on a touch the balance can pay
 * for, and COMPLETED once progress passes completeConditions.
 */
using UnityEngine;
using System.Collections; 
public class ScratchTracker : MonoBehaviour {
    private enum TicketState { SCRATCHING, BACK, COMPLETED, FLYING, READY, NOMONEY }
    public delegate void ScratchAction();
    public static event ScratchAction onScratchStart;
    public static event ScratchAction onScratchDone;
    public static event ScratchAction onScratchReady;
    public delegate void ScratchProgress(float amount);
    public static event ScratchProgress onScratchAmount;
    public delegate void MoneyMessage();
    public static event MoneyMessage NeedMoney;
    private bool renderTextureNotCleared = true;
    private bool trackerRunning = true;
    public float completeConditions;

    public GameObject coin;
    public GameObject[] brushes;
    public GameObject clearMask;
    public GameObject cross;
    Camera myCam;
    public Texture2D tex;
    float previousScratchCompleted;
    float scratchCompleted;
    Vector3? newPos = null;
    Vector3 oldPos;
    TicketState myState;
    RenderTexture buffer;

    public static ScratchTracker instance;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Assign the camera we need to track so the checker knows where to look 
        myCam = GetComponent<Camera>();
        myState = TicketState.FLYING;
        tex = new Texture2D(myCam.targetTexture.width, myCam.targetTexture.height, TextureFormat.RGB24, false);
    }

    public void OnPostRender()
    {
        // Runs only once, after the first rendered frame. It clears colour and alpha of the target
        // texture to zero so earlier contents do not count as scratched, then takes a baseline
        // reading.
        if (renderTextureNotCleared)
        {
            renderTextureNotCleared = false;
            // Paints the buffer texture with transparency
            GL.Clear(false, true, new Color(0, 0, 0, 0));
            // Check for the first time
            UpdatePercentage();
        }
    }

    void OnEnable()
    {
        InfoButton.InfoButtonPush += TurnTicket;
        Ticket.TicketOnPosition += AvailableForScratch;
    }

    void OnDisable()
    {
        InfoButton.InfoButtonPush -= TurnTicket;
        Ticket.TicketOnPosition -= AvailableForScratch;
        trackerRunning = false;
    }


    void TurnTicket(bool infoSideShown)
    {
        if (myState == TicketState.COMPLETED)
        {
            return;
        }
        if (infoSideShown)
        {
            myState = TicketState.BACK;
        }
        else
        {
            myState = TicketState.READY;
        }
    }

    void AvailableForScratch()
    {
        myState = TicketState.READY;
        if (onScratchReady != null)
        {
            onScratchReady();
        }
    }

    IEnumerator TrackProgress()
    {
        // Loops only while the state stays SCRATCHING, so turning or completing the ticket ends
        // it. Waiting for the end of the frame lets ReadPixels see this frame's strokes, and the
        // 0.1 s pause limits the readback to about ten times a second.
        while (myState == TicketState.SCRATCHING)
        {
            yield return new WaitForEndOfFrame();
            UpdatePercentage();
            EventPusher();
            yield return new WaitForSeconds(0.1f);
        }
        yield return null;
    }

    void UpdatePercentage()
    {
        previousScratchCompleted = scratchCompleted;

        RenderTexture.active = myCam.targetTexture;
        tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);

        Color32[] texColors = tex.GetPixels32();
        float totalAmount = 0f;

        for (int i = 0; i < texColors.Length; i++)
        {
            // Each pixel adds its red value scaled to 0..1, so dividing by the pixel count gives
            // the average. For example, four pixels with red 255, 255, 0, 0 give 2 / 4 = 0.5.
            totalAmount += texColors[i].r / 255f;
        }

        // Only a higher average replaces the stored one, so progress never goes down and the delta
        // sent below is never negative.
        if (totalAmount / texColors.Length > scratchCompleted)
        {
            scratchCompleted = totalAmount / texColors.Length;
        }

        RenderTexture.active = null;

        if (onScratchAmount != null)
        {
            onScratchAmount(scratchCompleted - previousScratchCompleted);
        }
    }

    void EventPusher()
    {
        if (previousScratchCompleted == 0 && scratchCompleted != 0 && onScratchStart != null)
        {
            onScratchStart();
        }

        if (myState != TicketState.COMPLETED && scratchCompleted > completeConditions && onScratchDone != null)
        {
            clearMask.SetActive(true);
            onScratchDone();
             coin.SendMessage("DeactivateCoin");

            myState = TicketState.COMPLETED;
        }
    }

    public void Scratch(Vector2 pos, bool start = false)
    {
        // Passing start as true also moves oldPos to this point, so a new stroke does not draw a
        // line from where the previous one ended.
        newPos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 10));

        if (start)
        {
            oldPos = newPos.Value;
        }
    }

    // Update is called once per frame
    void Update()
    {
     
        switch (myState)
        {
            case TicketState.READY:
                if (newPos != null)
                {
                    
                    if (Cashier.IsEnoughMoney())
                    {
                        myState = TicketState.SCRATCHING;
                        StartCoroutine(TrackProgress());
                    }
                    else if (NeedMoney != null)
                    {
                        NeedMoney();
                    }
                }
                break;
            case TicketState.SCRATCHING:
                if (newPos != null)
                {
                    coin.transform.position = Vector3.Lerp(oldPos, newPos.Value, 0.5f);

                    for (int i = 0; i < brushes.Length; i++)
                    {
                        // Brushes are spread along the segment from oldPos toward newPos in steps
                        // of 0.11. With ten brushes they sit at fractions 0, 0.11 … 0.99, which
                        // fills the gap left by a fast swipe.
                        brushes[i].transform.position = Vector3.Lerp(oldPos, newPos.Value, i*0.11f);
                    }

                    oldPos = newPos.Value;
                }
                break;
        }
        newPos = null;
    }
}
