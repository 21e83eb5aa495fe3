/*
 * Shows level, distance and score text and tunes the difficulty values stored in Preferences.
 * LeveProgress runs once per level end: it advances Level and then raises speed, start distance,
 * background index, perfect offset and base set count. ReduceComplexity lowers speed after
 * repeated failures. Score is kept in a local field and written back only when a level completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public BackGroundManager baclGroundManager;
    public Text txtLevelInitial;
    public Text txtLevelFinal;
    public Text txtLevel;
    public Text txtDistance;
    public Text txtCurrentDistance;
    public Text txtHighDistance;
    public Text txtOverDistance;
    public Text txtScore;
    private bool completed;
    private int score;
    private bool once;
    /// <summary>
    /// Percentage used by the speed steps: 5 means 5 percent of the current value.
    /// </summary>
    public float speedIncreaseDecreaseValue = 5f;

    private void Start()
    {
        this.txtLevelInitial.text = Preferences.Instance.Level.ToString();
        this.txtLevelFinal.text = (Preferences.Instance.Level + 1).ToString();
        this.score = Preferences.Instance.Score;
        this.txtScore.text = this.score.ToString();
    }

    public void LeveProgress(int distance)
    {
        // completed turns later calls into no-ops, so Level advances once per scene load.
        if (this.completed)
            return;
        this.completed = true;
        ++Preferences.Instance.Level;
        Preferences.Instance.LevelEndDistance = distance;
        this.txtLevel.text = Preferences.Instance.Level.ToString();
        this.txtDistance.text = distance.ToString() + "m";
        Preferences.Instance.Score = this.score;
        // These steps run after Level is incremented, so BaseSetComplexity tests the new level.
        this.SpeedComplexity();
        this.DistanceComplexity();
        this.BackGroundComplexity();
        this.PerfectXValueComplexity();
        this.BaseSetComplexity();
    }

    private void BaseSetComplexity()
    {
        // Every third level adds one base part set, up to 8; e.g. reaching level 6 raises 4 to 5,
        // and reaching level 7 changes nothing.
        if (Preferences.Instance.Level % 3 != 0 || Preferences.Instance.BasePartSetValue >= 8)
            return;
        ++Preferences.Instance.BasePartSetValue;
    }

    public void GameOverCalculations(int distance)
    {
        this.txtCurrentDistance.text = distance.ToString() + "m";
        // A distance equal to the high score is not a new record.
        if (distance > Preferences.Instance.HighScore)
        {
            Preferences.Instance.HighScore = distance;
            this.txtOverDistance.text = Preferences.Instance.HighScore.ToString();
            this.txtHighDistance.text = "NEW RECORD";
        }
        else
        {
            this.txtOverDistance.text = Preferences.Instance.HighScore.ToString();
            this.txtHighDistance.text = "BEST";
        }
        Preferences.Instance.LevelEndDistance = 0;
    }

    public void UpdateNewScore() => this.score = Preferences.Instance.Score;

    public void ScoreProgress()
    {
        ++this.score;
        this.txtScore.text = this.score.ToString();
    }

    public void ReduceComplexity()
    {
        // Speeds at or below 10 are left alone. Example: speed 12 with a value of 5 gives a change
        // of 0.6 and a new speed of 11.4; MidLayer is cut by the same percentage.
        if (Preferences.Instance.Speed <= 10f)
            return;
        float speed = Preferences.Instance.Speed;
        float speedPercent = speed / 100f;
        float speedChange = speedPercent * this.speedIncreaseDecreaseValue;
        Preferences.Instance.Speed = speed - speedChange;
        float midLayer = Preferences.Instance.MidLayer;
        float midLayerPercent = midLayer / 100f;
        float midLayerChange = midLayerPercent * this.speedIncreaseDecreaseValue;
        Preferences.Instance.MidLayer = midLayer - midLayerChange;
    }

    private void SpeedComplexity()
    {
        // Increases stop once speed reaches 20; e.g. 19.5 grows by 0.975 to 20.475 and then stays
        // there.
        if (this.once || Preferences.Instance.Speed >= 20f)
            return;
        float speed = Preferences.Instance.Speed;
        float speedPercent = speed / 100f;
        float speedChange = speedPercent * this.speedIncreaseDecreaseValue;
        Preferences.Instance.Speed = speed + speedChange;
        this.SpeedComplexityMid();
    }

    private void SpeedComplexityMid()
    {
        float midLayer = Preferences.Instance.MidLayer;
        float midLayerPercent = midLayer / 100f;
        float midLayerChange = midLayerPercent * this.speedIncreaseDecreaseValue;
        Preferences.Instance.MidLayer = midLayer + midLayerChange;
    }

    private void DistanceComplexity()
    {
        int levelStartDistance = Preferences.Instance.LevelStartDistance;
        float distancePercent = levelStartDistance / 100f;
        // Grows by 10 percent truncated to an integer; e.g. 100 becomes 110, while 9 gives 0.9,
        // which truncates to 0, so it stays 9.
        Preferences.Instance.LevelStartDistance = levelStartDistance + (int) (distancePercent * 10.0);
    }

    private void BackGroundComplexity()
    {
        // Cycles through the background indices and wraps to 0 after the last one.
        if (Preferences.Instance.BackGroundCount < this.baclGroundManager.backGrounds.Length - 1)
            ++Preferences.Instance.BackGroundCount;
        else
            Preferences.Instance.BackGroundCount = 0;
    }

    private void PerfectXValueComplexity()
    {
        // Stops adding once 0.7 is reached.
        if (Preferences.Instance.PerfectXValue >= 0.7f)
            return;
        // PartNumber adds this value to its perfect marker's local x, so each step moves the
        // marker right.
        Preferences.Instance.PerfectXValue += 0.05f;
    }
}
