/*
 * Runs the timed round and its screens. Each frame StartGame either advances the round through
 * Klik or, once breaker is false or time or points run out, shows the result, resets through
 * GameOver and returns the player to its start. GameOver clears breaker, so the end screen repeats
 * every frame until setBreaker is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIText : MonoBehaviour
{
   public Text time;
   public Text points;
   public Button start;
   public Button endGame;
   private float timer=60;
   /// <summary>
   /// Starts at 1 because the reported result subtracts 1.
   /// </summary>
   private float numOfPoints=1;
   private float deltaTime;
   public Camera second_camera;
   public Camera main_camera;
   private bool breaker;
   public Text result;
     
    private PlayerController pc;
    private int finalTime;
    private int finalPoints;



    private void Start()
    {
        time.text = "Time: " + timer.ToString();
        points.text = "Points: " + numOfPoints.ToString();
        result.enabled = false;
        breaker = true;
        pc = GameObject.Find("RollerBall").GetComponent<PlayerController>();
    }

    
    private void Update()
    {
        StartGame(breaker);
    }

    public void StartGame(bool breaker)
    {
        
        if (breaker && timer>0 && numOfPoints>0)
        {
            Klik();
            finalTime = (int)timer;
            // This gives the points earned beyond the starting 1; for example, a numOfPoints of
            // 12.7 is reported as 11.
            finalPoints = (int)numOfPoints - 1;
            result.enabled = false;
            
        }
        else
        {
            if((int)numOfPoints <= 0)
            {
                // If hits drove the points to zero or below, the result shows 0 instead of a
                // negative number.
                finalPoints = 0;
            }
            if((int)timer <= 0)
            {
                finalTime = 0;
            }

                    
           GameObject.Find("RollerBall").GetComponent<PlayerController>().audioSource1.Stop();
            result.enabled = true;
            result.text = "preostalo vreme: " + finalTime  + " broj osvojenih poena: " + finalPoints;
            GameOver();
            GameObject.Find("RollerBall").GetComponent<PlayerController>().player.transform.position = GameObject.Find("RollerBall").GetComponent<PlayerController>().playerPosition;
            Destroy(GameObject.Find("Sphere(Clone)"));

        }
    }

    public void setBreaker()
    {
        breaker = true;
    }

    public void Klik()
    {
        
        deltaTime = Time.deltaTime;
        start.gameObject.SetActive(false);
        GameManager.gameState = GameManager.GameState.bouncing;
        // The timer counts down and the points count up by the same elapsed time, so surviving one
        // second earns about one point.
        timer = timer - deltaTime;
        numOfPoints += deltaTime;
        time.text = "Time: " + ((int)timer).ToString();
        points.text = "Points: " + ((int)numOfPoints).ToString();
        main_camera.gameObject.SetActive(true);
        second_camera.gameObject.SetActive(false);
        endGame.gameObject.SetActive(false);
        
    }

    public void Points()
    {
        // Each hit takes away 5. At 3.2 points this gives -1.8, and the next StartGame ends the
        // round.
        points.text = "Points: " + (numOfPoints=numOfPoints - 5.0f).ToString();
    }

    public void GameOver()
    {
        deltaTime = 0;
        GameManager.gameState = GameManager.GameState.gameover;
        // Restoring 60 seconds and 1 point means setBreaker starts a fresh round.
        timer = 60;
        numOfPoints = 1;
        time.text = "Time: " + timer.ToString();
        points.text = "Points: " + ((int)numOfPoints).ToString();
        endGame.gameObject.SetActive(true);
        main_camera.gameObject.SetActive(false);
        second_camera.gameObject.SetActive(true);
        breaker = false;
        
    }

    public void resetGame()
    {

        pc.player.transform.position = pc.playerPosition;
    }

   


}
