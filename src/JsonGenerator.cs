/*
 * Turns the game data entered in the inspector, an array of ad sequences and an array of bundle
 * ids, into JSON with JsonUtility. Each method first requires both arrays to be non-empty.
 * GenerateJson stores the text in JsonString, while FetchJson returns it.
 */
using UnityEngine;


[System.Serializable]
public class AllGamesData
{
    public AdSequence[] Adsequence;
    public string[] AllBundleIds;

}


public class JsonGenerator : MonoBehaviour

{

    public AllGamesData GamesList;

    public string JsonString;
    // Start is called before the first frame update
    void Start()
    {

    }

    public bool DataisPresent()
    {
        if (GamesList.AllBundleIds.Length > 0 && GamesList.Adsequence.Length > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void GenerateJson()
    {

        if (GamesList.AllBundleIds.Length > 0 && GamesList.Adsequence.Length > 0)
        {
            JsonString = JsonUtility.ToJson(GamesList);
        }
        else
        {
            Debug.LogError("NO Data in the Inspector window");
        } }

 public string FetchJson()
    {

        if (GamesList.AllBundleIds.Length > 0 && GamesList.Adsequence.Length > 0)
        {
            string FetchingJsonfromEditor = JsonUtility.ToJson(GamesList);
                return FetchingJsonfromEditor;
        }
        else
        {
            Debug.LogError("NO Data in the Inspector window, Failed to Fetch");
            // On empty data this returns a fixed placeholder rather than JSON, so callers should
            // check DataisPresent first.
            return "abc";
        }

    }
}
