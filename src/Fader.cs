/*
 * Fades the screen to black, loads a scene, then fades back in, using static state shared by one
 * persistent instance. LoadLevel resets alpha and direction, Update advances alpha each frame and
 * loads the scene at full black, and OnGUI draws a screen-sized black texture at that alpha.
 * Because alpha starts at 1 with direction -1, a scene opens black and fades in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fader : MonoBehaviour
{
    private static Fader _fader; 
    static Texture2D fadeTexture = null;
    static int drawDepth = -1000;
    static float alpha = 1.0f;
    static float fadelength = 0.4f;
    static string targetlevel = "";
    static int fadedir = -1;

    public static bool Ready()
    {
        // True only while the screen is fully black.
        return alpha >= 1;
    }

    void Start ()
    {
        if (fadeTexture == null)
        {
            fadeTexture = new Texture2D(1, 1);
            fadeTexture.SetPixel(0, 0, Color.black);
            fadeTexture.Apply();
        }

        // Extra faders, such as one placed in each newly loaded scene, remove themselves.
        Fader[] faders = GameObject.FindObjectsOfType<Fader>();
        if (faders.Length > 1)
        {
            DestroyImmediate(gameObject);
            return;
        }
        else
        {
            GameObject.DontDestroyOnLoad(gameObject);
            _fader = this;
        }
        
    }

    public static void LoadLevel(string levelname)
    {
        // Creates a fader on demand, so LoadLevel works even in scenes without one.
        if (_fader == null) {
            GameObject go = new GameObject("SceneFader");
            _fader = go.AddComponent<Fader>();
        }

        alpha = 0.0f;
        fadedir = 1;
        targetlevel = levelname;

    }

    void Update() {

        //n to switch levels
        if (Input.GetKeyDown(KeyCode.N)) {
            int i = SceneManager.GetActiveScene().buildIndex;
            i++;
            // The scene's path from the build settings, which a player build has too.
            string[] pathParts = SceneUtility.GetScenePathByBuildIndex(i).Split(new char[] { '/' });
            // For a path "Assets/Scenes/level2.unity" this gives "level2.unity", and the next line
            // gives "level2".
            string fileName = pathParts[pathParts.Length - 1];
            string sceneName = fileName.Split(new char[] { '.' })[0];

            Fader.LoadLevel(sceneName);
        }

        Cursor.visible = false;

        if (fadedir == 1)
        {
            alpha += Time.deltaTime / fadelength;

            if (alpha > 1.0f)
            {
                alpha = 1.0f;
                fadedir = -1;
                // The fade length is never set back to 0.4 s, so every later fade to black also
                // takes 0.2 s.
                fadelength = 0.2f;
                Application.LoadLevel(targetlevel);
            }
        }
        else if (fadedir == -1)
        {
            alpha -= Time.deltaTime / fadelength;
            if (alpha < 0)
            {
                alpha = 0;
                fadedir = 0;
                //disappear
            }
        }        

    }

    void OnGUI()
    {
        // Direction 0 means the fade-in has finished, so nothing is drawn.
        if (fadedir == 0)
        {
            return;
        }

        float _alpha = Mathf.Clamp01(alpha);
        GUI.color = new Color(0, 0, 0, _alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), fadeTexture);
    }

}
