/*
 * Builds the level-selection grid from the children of the object named "LevelSelection" and turns
 * each child into a button that starts its level. In Start the container reads "UnlockedLevels"
 * from PlayerPrefs and renames every child to its index. Unlocked children get their own instance
 * of this script, and locked ones get a lock-image copy carrying an instance. Every child also
 * gets a copy of the points label. Those added instances take the other branch of Start and
 * register LevelSelect as their click handler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour
{
    public GameObject[] Levels;
    private int levelNum;
    private int Level;
    private int Unlockedlevel;
    public GameObject lockImage;
    public Text _message, points;
    private bool once = true;
    public AudioSource audio;
    float time;
    // Use this for initialization
    void OnEnable()
    {
        // GameObject.Find returns null when no object is named "_message", so the chained
        // GetComponent would then throw on every enable.
        _message = GameObject.Find("_message").GetComponent<Text>();

    }
    void Start()
    {
        audio = transform.root.GetComponent<AudioSource>();
        // Only the container builds the grid; every other instance is a per-level child or lock
        // added below and just hooks up its Button.
        if (transform.name == "LevelSelection")
        {
            Unlockedlevel = PlayerPrefs.GetInt("UnlockedLevels");
            lockImage.SetActive(false);
            levelNum = this.gameObject.transform.childCount;
            Levels = new GameObject[levelNum];
            for (int i = 0; i < levelNum; i++)
            {
                Levels[i] = gameObject.transform.GetChild(i).gameObject;
                // The index name is load-bearing: LevelSelect turns it back into the level number
                // with int.Parse, so renaming a child breaks selection.
                Levels[i].name = i.ToString();
                // Example: with UnlockedLevels = 2, children 0, 1 and 2 become clickable and child
                // 3 onward gets a lock; a missing key reads as 0, so only level 0 is open.
                if (i <= Unlockedlevel)
                {
                    Levels[i].AddComponent<LevelSelectionScript>();
                }
                if (i > Unlockedlevel)
                {
                    GameObject levelLock = Instantiate(lockImage);
                    levelLock.transform.SetParent(Levels[i].transform);
                    levelLock.transform.localScale = lockImage.transform.localScale;
                    levelLock.AddComponent<LevelSelectionScript>();
                    levelLock.GetComponent<LevelSelectionScript>()._message = _message;
                    levelLock.name = "Lock";
                    levelLock.transform.localPosition = lockImage.transform.localPosition;
                    levelLock.transform.localEulerAngles = lockImage.transform.localEulerAngles;
                    levelLock.SetActive(true);
                }


                GameObject levelPoint = Instantiate(points.gameObject);
                levelPoint.transform.SetParent(Levels[i].transform);
                levelPoint.transform.localScale = points.transform.localScale;

                // A saved score of 0 or no saved score leaves the label blank rather than showing
                // "0".
                if (PlayerPrefs.GetInt("LevelPoints" + i) > 0)
                {
                    levelPoint.GetComponent<Text>().text = PlayerPrefs.GetInt("LevelPoints" + i).ToString();
                }
                else
                {
                    levelPoint.GetComponent<Text>().text = string.Empty;
                }

                levelPoint.transform.localPosition = points.transform.localPosition;
                levelPoint.transform.localEulerAngles = points.transform.localEulerAngles;
                levelPoint.SetActive(true);

                // The template label is hidden so only the per-level copies remain visible.
                points.gameObject.SetActive(false);

            }
        }
        else
        {
            if (gameObject.GetComponent<LevelSelectionScript>() != null)
            {
                // Each non-container object carrying this script must also have a Button, or
                // GetComponent returns null here.
                this.gameObject.GetComponent<Button>().onClick.AddListener(() => { LevelSelect(); });
            }
        }
    }

    public void imageOn()
    {
    }



    public void LevelSelect()
    {

        // A "_SoundFX" index of 0 means effects are on; any higher index skips the click sound.
        if (PlayerPrefs.GetInt("_SoundFX") < 1)
        {
            audio.Play();
        }


        if (this.gameObject.name == "Lock")
        {
            int n = int.Parse(transform.parent.name);

            once = true;
        }
        else
        {
            Debug.Log("pressed");
            // The object's name is its level index (set by the container), which is stored under
            // "Selected_Level" before the "MainGame" scene starts loading asynchronously.
            int n = int.Parse(gameObject.name);
            Debug.Log(n);
            LoadingScreen46.show();
            PlayerPrefs.SetInt("Selected_Level", n);
            Application.LoadLevelAsync("MainGame");
        }


    }

}
