/*
 * Holds the start menu, on the same object as GameManager. Awake disables both players, their
 * Shoot components and the mom's AI. Each physics step then shows which of the L1 and R1 bumpers
 * are held. Only while both are held does it count down from countDown seconds on countDownText,
 * and releasing either one resets the count. Reaching 0 hides the bumpers and the sub menu, shows
 * the in-game menu and calls GameManager.StartGame. It also sets loaded, after which the menu
 * stops reacting.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBehaviour : MonoBehaviour
{

    public int countDown;
    public Image leftBumper;
    public Image rightBumper;

    public GameObject subMenu;
    public GameObject inGameMenu;
    public Text countDownText;
    public Sprite leftBumberPressedImage;
    public Sprite rightBumberPressedImage;
    public Sprite leftBumberUnPressedImage;
    public Sprite rightBumberUnPressedImage;

    public Text player1Score;
    public Text player2Score;
    public Image flipFlopRed;
    public Image flipFlopYellow;

    /// <summary>
    /// The seconds left while both bumpers are held. The display rounds it up, so 2.3 shows as 3.
    /// </summary>
    private float counter;
    private string startText;
    /// <summary>
    /// Becomes true once the game starts. From then on every branch skips its work, so the bumpers
    /// are ignored for the rest of the scene.
    /// </summary>
    private bool loaded;

    private void Awake()
    {
        Debug.Log(Time.timeScale);
        leftBumper.sprite = leftBumberUnPressedImage;
        rightBumper.sprite = rightBumberUnPressedImage;
        counter = countDown;

        this.gameObject.GetComponent<GameManager>().player1.GetComponent<Player1>().enabled=false;
        this.gameObject.GetComponent<GameManager>().player2.GetComponent<Player2>().enabled=false;
        this.gameObject.GetComponent<GameManager>().mom.GetComponent<AI>().enabled=false;
        this.gameObject.GetComponent<GameManager>().player1.GetComponent<Shoot>().enabled=false;
        this.gameObject.GetComponent<GameManager>().player2.GetComponent<Shoot>().enabled=false;
        // The original text, restored whenever the countdown is interrupted.
        startText = countDownText.text;
    }

    private void FixedUpdate()
    {
        bool L1 = Input.GetButton("L1");
        bool R1 = Input.GetButton("R1");

        if (L1 && !R1 && !loaded)
        {
            counter = countDown;
            countDownText.GetComponentInChildren<Text>().text = startText;
            leftBumper.sprite = leftBumberPressedImage;
            rightBumper.sprite = rightBumberUnPressedImage;
        }
        else if (!L1 && R1 && !loaded)
        {
            counter = countDown;
            countDownText.GetComponentInChildren<Text>().text = startText;
            rightBumper.sprite = rightBumberPressedImage;
            leftBumper.sprite = leftBumberUnPressedImage;
        }
        else if (L1 && R1 && !loaded)
        {
            leftBumper.sprite = leftBumberPressedImage;
            rightBumper.sprite = rightBumberPressedImage;
            countDownText.GetComponentInChildren<Text>().text = Mathf.CeilToInt(counter).ToString();
            // Time.deltaTime returns the fixed timestep inside FixedUpdate, so the countdown
            // follows physics time.
            counter -= Time.deltaTime;
            // With countDown set to 3, this takes about 3 seconds of holding both bumpers without
            // a break.
            if (counter <= 0)
            {

                leftBumper.enabled = false;
                rightBumper.enabled = false;
                subMenu.gameObject.SetActive(false);
                inGameMenu.gameObject.SetActive(true);
                this.gameObject.GetComponent<GameManager>().StartGame();
                loaded = true;
            }

        }
        else 
        {   
            // Reached when neither bumper is held, or after loading with any combination. Only the
            // first case resets the display.
            if (loaded == false)
            {
            counter = countDown;
            leftBumper.sprite = leftBumberUnPressedImage;
            rightBumper.sprite = rightBumberUnPressedImage;
            countDownText.GetComponentInChildren<Text>().text = startText;
            }
        }
    }
}
