using UnityEngine;
/// <summary>
/// Game Manager
/// </summary>
public class GameManager : MonoBehaviour
{
    int score;
    
    public enum GameState
    {
        start,
        bouncing,
        gameover
    }
    /// <summary>
    /// Static so UIText can set the state without holding a reference to this component.
    /// </summary>
    public static GameState gameState;



    // Start is called before the first frame update
    void Start()
    {
        // The round begins in start; UIText switches it to bouncing on the first frame it counts
        // down.
        gameState = GameState.start;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void GameOver()
    {
        gameState = GameState.gameover;
    }
}
