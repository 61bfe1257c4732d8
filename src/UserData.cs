using UnityEngine;

/// <summary>
/// A singleton that keeps progress in PlayerPrefs. Each Awake replaces the static instance, so the
/// last instance to wake is the one returned.
/// </summary>
public class UserData : MonoBehaviour {
    //Logic Variables
    int collectedItems;
    int bestCollectedItems;
    float timeTaken;
    float bestTimeTaken;
    int numberOfDeaths;
    int numberOfLivesLeft;
    int difficultyLevel;
    GameObject countGUI;

    void Awake() {
        // initialize the singleton instance as this
        instance = this;
        // Loading in Awake makes saved values such as the best item count ready before Start
        // methods query them.
        LoadCurrentGameData();
    }

    // Use this for initialization
    void Start() {
        countGUI = GameObject.Find("MainCamera/Eyeball/Count");
    }

    // Update is called once per frame
    void Update() {
        //Debugging Keys
        //BEGIN
        if (Debug.isDebugBuild) {
            if (Input.GetKeyDown("h")) {
                ItemCollected();
            }

            if (Input.GetKeyDown("s")) {
                SaveCurrentGameData();
            }

            if (Input.GetKeyDown("c")) {
                ClearAllGameData();
            }
        }
        //END
    }

    //Static Singleton Property
    static UserData instance;

    //Creates the Singleton Instance if it doesn't exist 
    public static UserData Instance() {
        // When no instance exists, AddComponent runs Awake on the new object at once, so data is
        // already loaded when it is returned.
        if (instance == null)
            instance = new GameObject("UserData").AddComponent<UserData>();
        return instance;
    }

    //Public Methods
    //Clear Data Method
    public void ClearAllGameData() {
        // Removes every PlayerPrefs key, including the best scores that unlock power-ups.
        PlayerPrefs.DeleteAll();
    }

    //Loading game data method
    public void LoadCurrentGameData() {
        // On Level00 the run's time and items are not read and stay at zero. Best values, lives
        // and difficulty always load, and missing keys read as 0.
        if (Application.loadedLevelName != "Level00") {
            timeTaken = PlayerPrefs.GetFloat("TimeTaken");
            collectedItems = PlayerPrefs.GetInt("CollectedItems");
        }

        //Best items
        bestCollectedItems = PlayerPrefs.GetInt("BestCollectedItems");
        //Best time, kept for each level, so it is compared with runs that got as far
        bestTimeTaken = PlayerPrefs.GetFloat("BestTimeTaken" + Application.loadedLevelName);

        //Lives Left
        numberOfLivesLeft = PlayerPrefs.GetInt("LivesLeft");

        //Difficulty Level
        difficultyLevel = PlayerPrefs.GetInt("DifficultyLevel");
    }

    public void ItemCollected() {
        collectedItems++;
        // countGUI is looked up in Start, so this needs a Count object found there first.
        countGUI.SendMessage("UpdateItemsCollected");
    }

    public int GetCollectedItems() {
        return collectedItems;
    }

    public int GetBestCollectedItems() {
        return bestCollectedItems;
    }

    public void FinishedLevel() {
        //Save the values
        SaveCurrentGameData();
    }

    public void SetDifficultyLevel(int difficulty) {
        difficultyLevel = difficulty;
        PlayerPrefs.SetInt("DifficultyLevel", difficultyLevel);
    }

    public void IncreaseNumberOfLivesLeft(int lives = 1) {
        numberOfLivesLeft += lives;
    }

    public void DecreaseNumberOfLivesLeft(int lives = 1) {
        // There is no lower bound, so the count can go below zero.
        numberOfLivesLeft -= lives;
    }

    //Saving game data
    public void SaveCurrentGameData() {
        //Save the time taken 
        float totalTimeTaken = timeTaken + Time.timeSinceLevelLoad;
        // Time accumulates across levels. For example, 30 s already saved plus 45 s in this level
        // stores 75; a second save in the same level counts the level's time once.
        PlayerPrefs.SetFloat("TimeTaken", totalTimeTaken);

        //Save the collected items
        PlayerPrefs.SetInt("CollectedItems", collectedItems);

        //Save the number of lives left
        PlayerPrefs.SetInt("LivesLeft", numberOfLivesLeft);
        //Save the game difficulty level
        PlayerPrefs.SetInt("DifficultyLevel", difficultyLevel);
        //Check for the best collected items
        if (bestCollectedItems < collectedItems) {
            bestCollectedItems = collectedItems;
            // The best count is only written when it is beaten.
            PlayerPrefs.SetInt("BestCollectedItems", bestCollectedItems);
        }

        //Check for the best time (0 means no best time recorded yet)
        if (bestTimeTaken <= 0f || bestTimeTaken > totalTimeTaken) {
            bestTimeTaken = totalTimeTaken;
            // A lower total time to the end of this level beats the stored best.
            PlayerPrefs.SetFloat("BestTimeTaken" + Application.loadedLevelName, bestTimeTaken);
        }
    }
}
