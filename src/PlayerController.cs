/*
 * Drives the player's ball. Each frame it reads keys to turn and move the player object and to
 * spawn copies of the prefab, and on touching an object tagged "enemy" it takes points away
 * through UIText. Start plays the background music, spawns five prefab copies and records the
 * start position that UIText later moves the player back to. A Space release sets canJump in
 * Update, and FixedUpdate consumes it, so the jump impulse is applied once, on the physics step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PlayerController : MonoBehaviour
{
    public GameObject player;
    private Rigidbody rb;
    private float movementX;
    private float movementY;
    private float movementZ;
    public GameObject prefab;
    public UIText uitext;
    public AudioSource audioSource1;
    public AudioClip audioClip1;
    public AudioClip backgroundClip;
    public Vector3 playerPosition;
    private bool canJump;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        audioSource1 = GetComponent<AudioSource>();
        audioSource1.clip = backgroundClip;
        audioSource1.Play();
        InstantiateEnemy(5);
        // UIText reads playerPosition to put the player back when a round ends, so it has to be
        // recorded before the first Update moves anything.
        playerPosition = player.transform.position;
        GameObject.Find("Sphere").SetActive(false);

    }

    public void InstantiateEnemy(int count)
    {
        for(int i=0; i<count; i++)
        {
            Instantiate(prefab).SetActive(true);
        }
    }

    public void destroyEnemy()
    {
        // Find returns the first active match, so each call removes at most one object with that
        // name.
        Destroy(GameObject.Find("Sphere(Clone)"));
    }

    
   void Update()
    {
        // The end screen stops the music; it starts again once a new round runs.
        if(!audioSource1.isPlaying && GameManager.gameState != GameManager.GameState.gameover)
        {
            audioSource1.Play();
        }
        float inputHorizontal = 0.0f;
        float inputVertical = 0.0f;
        
        if (Input.GetKey(KeyCode.A))
        {
            inputHorizontal = -1.0f;
            // A and D each set the direction and turn 1.5 degrees per frame; if both are held, D's
            // value wins for direction and the two turns cancel out.
            transform.Rotate(0f, -1.5f, 0f);
        }
        if (Input.GetKey(KeyCode.D))
        {
            inputHorizontal = 1.0f;
            transform.Rotate(0f, 1.5f, 0f);
        }
        if (Input.GetKey(KeyCode.S))
        {
            inputVertical = -1.0f;
        }
        if (Input.GetKey(KeyCode.W))
        {
            // If S and W are both held, W is checked last and wins.
            inputVertical = 1.0f;
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            canJump = true;
            Vector3 temp = player.transform.position;
            temp.x +=15;
            temp.y += 10;
            // The copy appears 15 units along x and 10 units above the player, with the player's
            // rotation.
            Instantiate(prefab, temp, transform.rotation).SetActive(true);
        }
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
        Move(player.transform.position);
        // The move is in local space at 15 units per second; holding W for 0.5 s moves 7.5 units
        // forward.
        player.transform.Translate(15 * Time.deltaTime * inputHorizontal, 0, 15 * Time.deltaTime * inputVertical);
        
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "enemy")
        {
            // The hit enemy is removed, five points are taken away, and the hit clip plays over
            // the music without replacing it.
            Destroy(collision.gameObject);
            uitext.Points();
            audioSource1.PlayOneShot(audioClip1);
        }
        


    }


    private void Move(Vector3 v)
    {
        Vector3 movement = v.normalized;

    }


    void FixedUpdate()
    {
        if (canJump)
        {
            canJump = false;
            // The single upward impulse of 100 is applied here and canJump is cleared, so one
            // Space release gives one jump.
            rb.AddForce(0, 100, 0, ForceMode.Impulse);
           
        }
        Vector3 movement = new Vector3(movementX, movementY, movementZ);
        rb.AddForce(movement * 1);
    }

   
}
