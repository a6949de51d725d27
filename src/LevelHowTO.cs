/*
 * Builds a fixed how-to text for the selected level, shows it in the howTo object's Text component
 * and saves it to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHowTO : ALRORIOSingleton<LevelHowTO>
{
    public GameObject levelThumb;
    public GameObject howTo;

    public void GetLevelsData()
    {
        string tempGo = PlayerPrefs.GetString("SelectedLevelGameObjectName");
        // The stored name is split on spaces and its second word names the object to find, e.g.
        // "Level 3" finds "3"; a name without a space throws, and so does a missing object.
        string[] separateText = tempGo.Split(new char[] { ' ' });

        GameObject tempSelectedLevel = GameObject.Find(separateText[1]);
        StarsManager tempStars = tempSelectedLevel.GetComponent<StarsManager>();

        string goalText = "Race or drive through city.\n\r\n\r";
        string obstaclesText = "Avoid red lights, traffic and bumps.\n\r";
        string directionText = "Follow arrows. No time limit.\n\r";
        string hazardsText = "Pass checkpoints to finish level.\n\r";
        howTo.GetComponent<Text>().text = goalText + obstaclesText + directionText + hazardsText;
        PlayerPrefs.SetString("SelectedLevelHowToText", goalText + obstaclesText + directionText + hazardsText);
    }
}
