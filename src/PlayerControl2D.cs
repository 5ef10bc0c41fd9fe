/*
 * Moves the player from input, sets depth on scene objects so lower sprites draw in front, and
 * fades the bell tower's volume with distance. Start records the spawn point in the static
 * initpos, which is used when the player respawns, and assigns z to every object once. LateUpdate
 * keeps the player's own z current. Movement halts while DialogueScript shows text or CreateSprite
 * is animating.
 */
using UnityEngine;

public class PlayerControl2D : MonoBehaviour
{

    public float speed = 1;
    private CapsuleCollider2D cc2d;
    public float animspeed = 1;
    Rigidbody2D rb2d;
    Animator a;

    public static Vector3 initpos;

    AudioSource clocktower;

    public float audioDistanceMax;
    public float audioDistanceMin;

    public ParticleSystem ps;

    void Start()
    {
        clocktower = GameObject.Find("belltower").GetComponent<AudioSource>();

        initpos = transform.position;

        a = GetComponent<Animator>();
        rb2d = GetComponent<Rigidbody2D>();
        cc2d = GetComponent<CapsuleCollider2D>();

        GameObject[] allObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        
        foreach (GameObject go in allObjects)
        {
            Vector3 pos;

            if(go.tag == "bg") {
                pos = go.transform.position;
                pos.z = 300;
                go.transform.position = pos;
                continue;
            }

            if(go.tag == "fg") {
                pos = go.transform.position;
                pos.z = -1;
                go.transform.position = pos;
                continue;
            }

            if (go.tag == "ignorezset") {
                continue;
            }

            pos = go.transform.position;
            var ss = go.GetComponent<SpriteRenderer>();
            if(ss == null) { continue; }

            // z equals the sprite's bottom edge: a sprite at y 2 with a half-height of 0.5 gets z
            // 1.5 and sits behind sprites lower on screen.
            pos.z = pos.y - ss.bounds.extents.y;
            go.transform.position = pos;
        }

    }

    void FixedUpdate()
    {
        if (DialogueScript.displaying) {
            a.SetFloat("speed", 0);
            return;
        }

        Vector3 currPos = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0);
        
        // Keeps diagonal movement from being faster: input (1,1) has length 1.41 and becomes about
        // (0.71, 0.71).
        if (currPos.magnitude > 1) { currPos.Normalize(); }
        
        // Set before the animating check, so the walk animation still follows input while movement
        // is blocked.
        a.SetFloat("speed", currPos.magnitude * animspeed);
        
        // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
        currPos *= Time.deltaTime * speed;

        if (CreateSprite.animating) {
            return;
        }

        transform.position += currPos;
        rb2d.AddForce(currPos);

        //clocktower audio attenuation
        float value;

        Vector2 playerPosition = new Vector2(transform.position.x, transform.position.y); //ignore z!
        Vector2 clocktowerPosition = new Vector2(clocktower.transform.position.x, clocktower.transform.position.y);

        float distance = Vector2.Distance(playerPosition, clocktowerPosition);

        // Linear falloff: with min 2 and max 10, a distance of 6 gives 1 - 0.5 = 0.5. Closer than
        // min plays at full volume, and beyond max is silent.
        value = (1.0f - Mathf.Clamp01((distance - audioDistanceMin) / (audioDistanceMax - audioDistanceMin)));
        clocktower.volume = value;

    }

    void LateUpdate() {

        Vector3 pos = transform.position;
        var ss = GetComponent<SpriteRenderer>();
        pos.z = pos.y - ss.bounds.extents.y; // set y to z so it sorts correctly.
        transform.position = pos;

    }

    void Update()
    {
        //fix-bugs!
        if (Input.GetKeyDown(KeyCode.T)) {
            SelectorActionable[] tps = GameObject.FindObjectsOfType<SelectorActionable>();
            Debug.Log("t detected " + tps.Length);
            foreach (SelectorActionable tp in tps) {
                if (!tp.triggered) {
                    // Runs the first untriggered SelectorActionable found, one per key press.
                    tp.StartCoroutine(tp.DoAction());
                    break;
                }
            }
        }


    }
}
