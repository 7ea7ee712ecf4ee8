/*
 * Drives one animal by its distance to the player. Between 15 and 50 units it plays a cry once and
 * chases; within 15 units, with the player alive and its mesh visible, it attacks through the
 * Attack coroutine; otherwise it idles. Get_Hit lowers its health, and at zero the Die coroutine
 * plays the death clip, spawns heartProp, hides the animal at its start point and starts
 * reGeneration. After 10 seconds reGeneration restores the mesh, the colliders and full health.
 * afterEaten cuts Die short, and GetBackToPosition, called by the breeding scripts, restores
 * everything at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HarmfullAnimals : MonoBehaviour {

    private PlayerScript p_Script;
    public Transform player;
    private UnityEngine.AI.NavMeshAgent nav;
    private Animation anim;

    /// <summary>
    /// Current health; storedPoints copies its Inspector value in Awake and is the value restored
    /// on respawn.
    /// </summary>
    public float hitPoints;
    public float storedPoints;
    /// <summary>
    /// Amount passed to PlayerScript.HealthHandler each time an attack lands.
    /// </summary>
    public float damage;

    public float MovementSpeed;
    public float HealthForHero;
    public float takeDamage;

    public float distance;
    public bool isAttack;

    public Slider enemyHealht;

    /// <summary>
    /// Captured in Awake; every reset and respawn moves the animal back here.
    /// </summary>
    public Vector3 starthingPoint;
    public bool inRange;
    public bool isDead;

    /// <summary>
    /// Lets the cry play once per approach; it is cleared only when the animal is idling, at 50
    /// units or more or when it cannot attack.
    /// </summary>
    public bool soundPlayed;

    public GameObject ObjectOfCollide;
    public GameObject heartProp;


    void Awake()
    {
        inRange = isDead = soundPlayed = false;
        storedPoints = hitPoints;
        // The NavMeshAgent may sit on this object or on a parent.
        nav = GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
        anim = GetComponent<Animation>();
        // Needs an object tagged Player that carries PlayerScript, or Awake fails.
        p_Script = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
        player = GameObject.FindGameObjectWithTag("Player").transform;

        starthingPoint = transform.position;
        nav.enabled = true;

    }

    // Use this for initialization
    void Start () {
        enemyHealht.gameObject.SetActive(false);
        distance = Vector3.Distance(transform.position, player.transform.position);
        // Both branches play idle; beyond 20 units the agent's speed is also set to 0.
        if (distance > 20f)
        {
            anim.CrossFade("idle");
            nav.speed = 0;
        }
        else
        {
           anim.CrossFade("idle");
        }       
    }

    void Update()
    {

        // Pressing B moves the animal to its start point without changing its health, state or
        // agent path.
        if(Input.GetKeyDown(KeyCode.B))
        {
            Debug.Log("B");
            transform.position = starthingPoint;
        }
        distance = Vector3.Distance(transform.position, player.transform.position);
        // While isDead is set, Update only measures distance, so a dead or respawning animal
        // neither moves nor attacks.
        if (!isDead)
        {
            
            if (distance > 15f && distance < 50f)
            {

                if (!soundPlayed)
                {
                    soundPlayed = true;

                   
                    // Compared against the exact object name; an instantiated copy named with a
                    // "(Clone)" suffix matches none of these and plays no cry.
                    if (this.gameObject.name== "STANDARD_WOLF")
                    {
                         AudioScript.instanceOfAudioScript.playMusic(5);
                    }
                    if (this.gameObject.name == "FOX")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(6);
                    }
                    if (this.gameObject.name == "BEAR")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(7);
                    }
                    if (this.gameObject.name == "RHINOCEROS")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(4);
                    }
                    if (this.gameObject.name == "ELEPHANT")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(2);
                    }
                    if (this.gameObject.name == "GOAT")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(8);
                    }
                    if (this.gameObject.name == "COW")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(10);
                    }
                    if (this.gameObject.name == "PIG")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(11);
                    }
                    if (this.gameObject.name == "STAG")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(12);
                    }
                    if (this.gameObject.name == "ZEBRA")
                    {
                        AudioScript.instanceOfAudioScript.playMusic(13);
                    }



                }

                
                // The health bar appears only while the mesh is visible, so an animal hidden after
                // afterEaten chases without a bar.
                if (gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled)
                {
                    enemyHealht.gameObject.SetActive(true);
                }


                inRange = false;


                nav.speed = 3.5f;
                anim.CrossFade("RunOrWalk");
                nav.SetDestination(player.position);
                transform.LookAt(player);
            }

            else if (distance <= 15f && distance >= 0f && StaticVariables.isAlive && gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled)
            {

                enemyHealht.gameObject.SetActive(true);


                inRange = true;

                // Speed 0 keeps the animal in place while SetDestination keeps the agent aimed at
                // the player.
                anim.CrossFade("attack");
                nav.speed = 0f;
                nav.SetDestination(player.position);
                transform.LookAt(player);

                // isAttack lets only one Attack coroutine run at a time; damage lands after one
                // full attack clip if the animal is still alive and in range.
                if (!isAttack)
                {
                    isAttack = true;
                    StartCoroutine(Attack());
                }

            }  
            
            else if(distance>= 50f)
            {
                enemyHealht.gameObject.SetActive(false);
                inRange = false;
                anim.CrossFade("idle");
                nav.speed = 0f;
                nav.SetDestination(player.position);
                transform.LookAt(player);
                soundPlayed = false ;

            }
            
             else
            {
                enemyHealht.gameObject.SetActive(false);
                inRange = false;
                anim.CrossFade("idle");
                nav.speed = 0f;
                nav.SetDestination(player.position);
                transform.LookAt(player);
                soundPlayed = false;
            }
        }
        

    }
    public void Get_Hit(float val)
    {
        // Health is not clamped, so 10 hit by 25 leaves -15; the slider shows no less than its
        // minimum.
        hitPoints -= val;

        enemyHealht.value = hitPoints;
        // The activeSelf test stops an inactive object from starting the Die coroutine, and the
        // isDead test a second one while the animal is dead.
        if (hitPoints <= 0 && gameObject.activeSelf && !isDead)
        {
         

            nav.speed = 0f;
            isDead = true;
            inRange = false;
            anim.CrossFade("Death");


            // Started by name so that StopCoroutine("Die") in afterEaten can stop it.
            StartCoroutine("Die");

            
        }

    }

    IEnumerator Attack()
    {
        // Damage waits one full attack clip and is dealt only if inRange is still true then;
        // leaving range or dying during the wait cancels it.
        yield return new WaitForSeconds(GetComponent<Animation>()["attack"].length);
        if (inRange)
            p_Script.HealthHandler(damage);
        isAttack = false;
        
    }

    IEnumerator Die()
    {
        enemyHealht.gameObject.SetActive(false);
        // Waits one second longer than the death clip before spawning the heart 2 units above the
        // body.
        yield return new WaitForSeconds(anim["Death"].length +1);

        Instantiate(heartProp, transform.position + new Vector3(0, 2, 0), Quaternion.identity);
        gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
        // Only the first BoxCollider found on this object or its children is turned off;
        // reGeneration turns that one and ObjectOfCollide's back on.
        gameObject.GetComponentInChildren<BoxCollider>().enabled = false;

        // Moving home while hidden means the animal respawns at its start point; isDead stays true
        // until reGeneration ends.
        transform.position = starthingPoint; // pushing to actual position
         StartCoroutine(reGeneration());

    }

    IEnumerator reGeneration ()
    {
        
        // Scaled time, so the 10 second wait pauses while Time.timeScale is 0.
        yield return new WaitForSeconds(10f);

        gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
        
        ObjectOfCollide.GetComponent<BoxCollider>().enabled = true;


        gameObject.GetComponentInChildren<BoxCollider>().enabled = true;
        print(gameObject.GetComponentInChildren<BoxCollider>().name);

        hitPoints = storedPoints;
        enemyHealht.value = hitPoints;
        anim.CrossFade("idle");
        isDead = false;
    }

    public void afterEaten()
    {
        // Stops Die if it is still waiting, so no heart is spawned; a reGeneration already started
        // by Die keeps running.
        StopCoroutine("Die");

        // Only the mesh is hidden here; colliders and isDead are left as they were until
        // reGeneration.
        gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;

        enemyHealht.gameObject.SetActive(false);
        transform.position = starthingPoint; // pushing to actual position
        StartCoroutine(reGeneration());

    }


    /// <summary>
    /// Restores at once everything reGeneration restores; a reGeneration still waiting runs later
    /// and repeats the same reset.
    /// </summary>
    public void GetBackToPosition()
    {

        transform.position = starthingPoint; // pushing to actual position

        gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;

        ObjectOfCollide.GetComponent<BoxCollider>().enabled = true;

        gameObject.GetComponentInChildren<BoxCollider>().enabled = true;
        print(gameObject.GetComponentInChildren<BoxCollider>().name);

        hitPoints = storedPoints;
        enemyHealht.value = hitPoints;
        anim.CrossFade("idle");
        isDead = false;
    }

}
