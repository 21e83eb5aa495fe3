/*
 * Seeds Preferences with the inspector's starting values on the first run, marked by SaveValues
 * being 0, and afterwards copies the stored values back into these fields so the component
 * reflects what is persisted. Each assignment to Preferences triggers a full save.
 */
using UnityEngine;

public class SavingStartValues : MonoBehaviour
{
    [Header("Game intial Values")]

    public float playerSpeed = 4;
    public float flontLayerSpeed = 4;
    public float middleLayerSpeed = 4;
    public float backLayerSpeed = 4;
    public float feverValue = 5;
    public int backUpdateScore = 1000;
    public int startLevelDistance = 100;
    void Awake()
    {
        if (Preferences.Instance.SaveValues == 0)
        {
            // SaveValues becomes 1 here and stays so until Preferences.Reset clears it, after
            // which the next Awake seeds again.
            Preferences.Instance.SaveValues = 1;
            Preferences.Instance.Speed = playerSpeed;
            Preferences.Instance.LevelStartDistance = startLevelDistance;
            Preferences.Instance.FrontLayer = flontLayerSpeed;
            Preferences.Instance.MidLayer = middleLayerSpeed;
            Preferences.Instance.BackLayer = backLayerSpeed;
            Preferences.Instance.FeverValue = feverValue;
            Preferences.Instance.BackUpdateScore = backUpdateScore;
        }
        else
        {
            playerSpeed = Preferences.Instance.Speed;
            startLevelDistance = Preferences.Instance.LevelStartDistance;
            flontLayerSpeed = Preferences.Instance.FrontLayer;
            middleLayerSpeed = Preferences.Instance.MidLayer;
            backLayerSpeed = Preferences.Instance.BackLayer;
            feverValue = Preferences.Instance.FeverValue;
            backUpdateScore = Preferences.Instance.BackUpdateScore;
        }
    }
}
