/*
 * Level-select button that stores an episode, a level and an unlock flag given through
 * setCurr_EpisodeAndLEvel. If the button is unlocked, a press asks PlayView to load that pair.
 * onPlayPressed instead reads the level number from its own GameObject name and loads the scene
 * for the current episode.
 */
using UnityEngine;

public class LevelButtonScript : MonoBehaviour
{
    private int Curr_Episode = 6,
                Level = 1;

    private bool isUnlocked = true;

    public PlayScreen PlayView;

    // Use this for initialization
    void Start()
    {
        Curr_Episode = Constant.CURRENT_EP;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onPlayPressed()
    {
        // Convert.ToInt32 throws unless the object name is an integer string; for example, "3"
        // works.
        Constant.CURRENT_LVL = System.Convert.ToInt32(gameObject.name);
        print("Current level : " + Constant.CURRENT_LVL);
        Application.LoadLevel("SceneEp" + Constant.CURRENT_EP);
    }

    public void setCurr_EpisodeAndLEvel(int pCurr_Episode, int pLevel, bool pIsUnlocked)
    {
        Curr_Episode = pCurr_Episode;
        Level = pLevel;
        isUnlocked = pIsUnlocked;
    }

    public void onLevelButtonPressed()
    {
        Debug.Log(Curr_Episode);
        if (isUnlocked)
            PlayView.LoadLevel(Curr_Episode, Level);

    }
}
