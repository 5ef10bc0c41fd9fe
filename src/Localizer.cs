/*
 * Translates placeholder keys in a TextMesh or UI Text on the same object and sets the font for
 * the current language. CheckLoaded reads a comma-separated table once into a static dictionary,
 * and DoReplace swaps every key for its value in the column for lang. LateUpdate applies this
 * again whenever the text or the language changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Localizer : MonoBehaviour
{
    
    public static int lang = 0;
    public Font[] fonts;
    static Dictionary<string,string[]> dictionary;
    static string[] keys;

    TextMesh tm;
    UnityEngine.UI.Text txt;

    string lastSet = "";
    int lastLang = -1;
    string cachedlast = "";

    static void CheckLoaded()
    {
        if(dictionary != null) {
            return;
        }

        TextAsset data = Resources.Load("translation") as TextAsset;
        string all = data.text;
        string[] lines = all.Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
        dictionary = new Dictionary<string,string[]>();
        // Starts at 1 to skip the header row.
        for(int i = 1; i < lines.Length; i++) {
            string s = lines[i];
            string[] vals = s.Split(new char[] {','});
            // The surrounding percent signs keep "%d1%" from matching inside "%d10%".
            string key = "%" + vals[0] + "%";
            string[] rest = vals.Skip(1).Select(t => t.Trim()).ToArray<string>();
            for (int j = 0; j < rest.Length; j++)
            {
                // Plain commas split the columns, so inside a cell ';' stands for a comma and '~'
                // for a line break.
                rest[j] = rest[j].Replace(";", ",");
                rest[j] = rest[j].Replace("~", "\n");
            }
            dictionary[key] = rest;
        }

        keys = dictionary.Keys.ToArray<string>();

    }

    public static string DoReplace(string s)
    {
        // CheckLoaded must have run first, since keys is null until then.
        foreach(string key in keys) {
            s = s.Replace(key,dictionary[key][lang]);
        }
        return s;
    }

    void Start()
    {
        // Defaults to 0 when no language has been saved.
        lang = PlayerPrefs.GetInt("lang");
        CheckLoaded();
        tm = GetComponent<TextMesh>();
        txt = GetComponent<UnityEngine.UI.Text>();
    }

    void LateUpdate()
    {
        if(tm) { 
            // lastSet holds the translated text, so a mismatch means another script wrote new
            // text.
            if (tm.text != lastSet || lang != lastLang) {
                Debug.Log(lang);
                // Like UI text below, keeps its last untranslated form for a language switch.
                if (tm.text != lastSet) {
                    cachedlast = tm.text;
                } else if (lang != lastLang) {
                    tm.text = cachedlast;
                }
                tm.text = DoReplace(tm.text);
                lastSet = tm.text;
                lastLang = lang;
                // fonts needs an entry at every lang index in use.
                tm.font = fonts[lang];
                tm.GetComponent<MeshRenderer>().material = fonts[lang].material;
            }
        }

        if(txt) {
            if (txt.text != lastSet || lang != lastLang) {

                if (txt.text != lastSet) {
                    cachedlast = txt.text;
                } else if (lang != lastLang) {
                    txt.text = cachedlast;
                }

                txt.text = DoReplace(txt.text);
                lastSet = txt.text;
                lastLang = lang;
                txt.font = fonts[lang];
                txt.material = fonts[lang].material;
            }

        }

    }


}
