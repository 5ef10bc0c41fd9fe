/*
 * Counts triggers passed, using a static counter and a static instance set in Awake, which must
 * run before Increment. Reaching 6, 38 and 61 activates the matching trigger groups; from 38 on,
 * the player sprite is hidden and its ps object shown.
 */
using UnityEngine;

public class TrackTriggers: MonoBehaviour
{
    static int count = 0;

    public GameObject triggers2;
    public GameObject[] triggers3;
    public GameObject triggers4;

    static TrackTriggers _this;

    public static int Count()
    {
        return count;
    }

    public static void Increment()
    {
        count++;

        Debug.Log(count);

        if (count == 6)
        {
            _this.triggers2.SetActive(true);
        }

        if (count == 38)
        {
            foreach (GameObject g in _this.triggers3)
            {
                g.SetActive(true);
            }
        }

        if (count == 61)
        {
            _this.triggers4.SetActive(true);
        }

        // Runs on every increment from 38 on, not only at 38.
        if (count >= 38)
        {
            GameObject p = GameObject.Find("Player");
            p.GetComponent<PlayerControl2D>().ps.gameObject.SetActive(true);
            p.GetComponent<SpriteRenderer>().enabled = false;
        }

        clocktower.Tick();

    }

    public static bool Phase2()
    {
        return count >= 38;
    }

    void Awake()
    {
        count = 0;
        _this = this;
    }

    void Update()
    {

    }

}
