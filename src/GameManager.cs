/*
 * Runs a match between Player1 and Player2, with the mom as a hazard. Awake caches the children of
 * objects and brokenObjects. RestartRound reactivates the intact props, hides the broken ones,
 * refills both lives, resets the mom's ConeCastExample and moves everyone to spawn set i.
 * PlayerDead credits the surviving player and starts a new round at a random spawn until one side
 * reaches 3 wins. FinishedGame then shows the winner and freezes time, and Restart reloads the
 * scene. StartGame enables the components that MenuBehaviour disables.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Starts at 1 and goes up on every PlayerDead that does not end the match and on every
    /// MomCatch. RestartRound only uses it in its log line.
    /// </summary>
    public int rounds;
    public int player1Victories;
    public int player2Victories;
    public int draws;
    /// <summary>
    /// The index into spawns for the current round. It is passed to RestartRound explicitly.
    /// </summary>
    public int i;
    /// <summary>
    /// The life given to both players on every RestartRound. Player1 and Player2 also set 5 in
    /// their own Start.
    /// </summary>
    public int fullLife=5;

    public GameObject objects;
    public GameObject brokenObjects;
    private List<GameObject> objectsChildrenList = new List<GameObject>();
    private List<GameObject> brokenObjectsChildrenList = new List<GameObject>();

    public Scene scene;

    //Game state
    public bool finished;

    public Transform player1;
    public Transform player2;
    public Transform mom;

    public Text player1Score;
    public Text player2Score;

    public Image winner;

    public SpawnPair[] spawns;

    /// <summary>
    /// Awake runs before Start, so the child lists are filled by the time Start calls RestartRound.
    /// The hierarchy is read only once.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < objects.transform.childCount; i++)
        {
            objectsChildrenList.Add(objects.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < brokenObjects.transform.childCount; i++)
        {
            brokenObjectsChildrenList.Add(brokenObjects.transform.GetChild(i).gameObject);
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
        scene = SceneManager.GetActiveScene();
        winner.enabled = false;
        // The int overload of Random.Range excludes its upper bound, so i is a valid index
        // whenever spawns is not empty.
        i = Random.Range(0, spawns.Length);
        rounds = 1;
        RestartRound(rounds, i);
        player1Victories = 0;
        player2Victories = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        // Set only by FinishedGame. Update keeps running while timeScale is 0, so the Restart
        // button is still read during the pause.
        if (finished)
        {
            if (Input.GetButton("Restart"))
            {
                Restart();
            }
        }

    }
    /// <summary>
    /// _player is the GameObject name that Player1.Dead or Player2.Dead passes in, so the names
    /// must be exactly Player1 and Player2. Any other name changes nothing.
    /// </summary>
    public void PlayerDead(string _player)
    {
        if (_player.Equals("Player1"))
        {
            player2Victories = player2Victories + 1;
            player2Score.text=player2Victories.ToString();
            // Three wins end the match. The board is reset first, then FinishedGame freezes time
            // with the win screen shown.
            if (player2Victories >= 3)
            {
                RestartRound(rounds, i);
                FinishedGame("Player 2");
            }
            else
            {
                rounds = rounds + 1;
                i = Random.Range(0, spawns.Length);
                // RestartRound refills playerLife, which stops the player's Update from calling
                // Dead again on the next frame.
                RestartRound(rounds, i);
            }
        }
        else if (_player.Equals("Player2"))
        {
            player1Victories = player1Victories + 1;
            player1Score.text = player1Victories.ToString();
            if (player1Victories >= 3)
            {
                RestartRound(rounds, i);
                FinishedGame("Player 1");
            }
            else
            {
                rounds = rounds + 1;
                i = Random.Range(0, spawns.Length);
                RestartRound(rounds, i);
            }
        }

    }
    /// <summary>
    /// Counts as a round that neither player wins, then restarts at a new random spawn.
    /// </summary>
    public void MomCatch()
    {
        rounds = rounds + 1;
                i = Random.Range(0, spawns.Length);
                RestartRound(rounds, i);
        
    }

    public void FinishedGame(string _winner)
    {
        winner.gameObject.SetActive(true);
        winner.enabled = true;
        // The message goes to the first Text found under the winner image.
        winner.gameObject.GetComponentInChildren<Text>().text = _winner + " wins\n Press \"X\" or \"A\" to continue";
        this.finished =  true;
        
        Debug.Log(_winner);
        // A timeScale of 0 halts physics and scaled-time coroutines until Restart sets it back to
        // 1.
        Time.timeScale = 0;
    }

    public void Restart()
    {
        Time.timeScale = 1;
        // Reloading the scene by name discards the victories and scores.
        SceneManager.LoadScene(scene.name);
    }
    /// <summary>
    /// Re-enables the movement, AI and Shoot components that MenuBehaviour turned off in Awake.
    /// MenuBehaviour calls it when its countdown ends.
    /// </summary>
    public void StartGame(){
         this.gameObject.GetComponent<GameManager>().player1.GetComponent<Player1>().enabled=true;
        this.gameObject.GetComponent<GameManager>().player2.GetComponent<Player2>().enabled=true;
        this.gameObject.GetComponent<GameManager>().mom.GetComponent<AI>().enabled=true;
        this.gameObject.GetComponent<GameManager>().player1.GetComponent<Shoot>().enabled=true;
        this.gameObject.GetComponent<GameManager>().player2.GetComponent<Shoot>().enabled=true;
    }


    /// <summary>
    /// The i parameter hides the field. Every caller passes the field itself.
    /// </summary>
    private void RestartRound(int _round, int i)
    {
        foreach (GameObject go in objectsChildrenList)
        {
            go.SetActive(true);
        }
         foreach (GameObject go in brokenObjectsChildrenList)
        {
            go.SetActive(false);
        }
        player1.GetComponent<Player1>().playerLife = fullLife;
        player2.GetComponent<Player2>().playerLife = fullLife;
        // Clears the mom's alert state and her stress images so the new round starts from a
        // stressCount of 4.
        mom.GetComponent<ConeCastExample>().fezMerda = false;
        mom.GetComponent<ConeCastExample>().flipFlopRed.enabled=false;
        mom.GetComponent<ConeCastExample>().flipFlopOrange.enabled=false;
        mom.GetComponent<ConeCastExample>().flipFlopYellow.enabled=false;
        mom.GetComponent<ConeCastExample>().stressCount=4;
        // spawns[i] supplies one position for each of player1, player2 and mom.
        player1.transform.position = spawns[i].spawn1.position;
        player2.transform.position = spawns[i].spawn2.position;
        mom.transform.position = spawns[i].spawn3.position;
        Debug.Log(_round + "Start!!!");
    }
    
    
}
