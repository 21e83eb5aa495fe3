/*
 * Holds the game's persistent settings and progress in one lazily created instance that mirrors
 * PlayerPrefs. The constructor loads every field from its PlayerPrefs key, with 0 when the key is
 * absent, and each property setter updates its field and then calls Save, which rewrites all
 * nineteen keys and flushes PlayerPrefs to storage. Reads come from the in-memory fields, so
 * values written to PlayerPrefs by other code are not seen until Reset reloads them.
 */
using UnityEngine;

public class Preferences
{

    /// <summary>
    /// Set once on the first access to Instance and never replaced afterwards.
    /// </summary>
    private static Preferences _instance;
    private int _score = 1;
    private int _level;
    private int _levelStartDistance;
    private int _highScrore;
    private float _speed;
    private int _levelEndDistacne;
    private int _basePartsSetValue;

    private int _saveValues;
    private int _playerNo;
    private int _backGroundCount;
    private int _gameOverValue;

    private float _perfectXValue;


    private float _frontLayer;
    private float _midLayer;
    private float _backLayer;
    private float _feverValue;
    private int _backUpdateValue;
    private int _backUpdatedScore;

    private int _ads;

    /// <summary>
    /// Private so instances come only from Instance; loading here means the first access to
    /// Instance reads storage.
    /// </summary>
    private Preferences()
    {
        Load();
    }
 

    /// <summary>
    /// Whatever code touches Instance first triggers Load, so that access pays for nineteen
    /// PlayerPrefs reads.
    /// </summary>
    public static Preferences Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Preferences();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Each default is 0, so on a fresh install every value, including SaveValues, starts at zero;
    /// SavingStartValues relies on SaveValues being 0 to seed its inspector values.
    /// </summary>
    void Load()
    {
        _score = PlayerPrefs.GetInt("Score", 0);
        _level = PlayerPrefs.GetInt("Level", 0);
        _levelStartDistance = PlayerPrefs.GetInt("LevelStartDistance", 0);
        _highScrore = PlayerPrefs.GetInt("HighScore", 0);
        _speed = PlayerPrefs.GetFloat("Speed", 0);
        _saveValues = PlayerPrefs.GetInt("SaveValues", 0);
        _levelEndDistacne = PlayerPrefs.GetInt("LevelEndDistance", 0);
        _basePartsSetValue = PlayerPrefs.GetInt("BasePartsSetValue", 0);
        _playerNo = PlayerPrefs.GetInt("PlayerNo", 0);
        _backGroundCount = PlayerPrefs.GetInt("BackGroundCount", 0);
        _gameOverValue = PlayerPrefs.GetInt("GameOverValue", 0);
        _perfectXValue = PlayerPrefs.GetFloat("PerfectXValue", 0.0f);
        _feverValue = PlayerPrefs.GetFloat("FeverValue", 0.0f);
        _frontLayer = PlayerPrefs.GetFloat("FrontLayer", 0.0f);
        _midLayer = PlayerPrefs.GetFloat("MidLayer", 0.0f);
        _backLayer = PlayerPrefs.GetFloat("BackLayer", 0.0f);
        _backUpdateValue = PlayerPrefs.GetInt("BackUpdateValue", 0);
        _backUpdatedScore = PlayerPrefs.GetInt("BackUpdateScore", 0);
        _ads = PlayerPrefs.GetInt("Adss", 0);
    }
    /// <summary>
    /// Writes every field, not just the changed one, so each setter call costs a full rewrite;
    /// PlayerPrefs.Save then flushes to disk instead of waiting for the application to exit.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("Score", _score);
        PlayerPrefs.SetInt("Level", _level);
        PlayerPrefs.SetInt("LevelStartDistance", _levelStartDistance);
        PlayerPrefs.SetInt("HighScore", _highScrore);
        PlayerPrefs.SetFloat("Speed", _speed);
        PlayerPrefs.SetInt("SaveValues", _saveValues);
        PlayerPrefs.SetInt("LevelEndDistance", _levelEndDistacne);
        PlayerPrefs.SetInt("BasePartsSetValue", _basePartsSetValue);
        PlayerPrefs.SetInt("PlayerNo", _playerNo);
        PlayerPrefs.SetInt("BackGroundCount", _backGroundCount);
        PlayerPrefs.SetInt("GameOverValue", _gameOverValue);
        PlayerPrefs.SetFloat("PerfectXValue", _perfectXValue);
        PlayerPrefs.SetFloat("FrontLayer", _frontLayer);
        PlayerPrefs.SetFloat("MidLayer", _midLayer);
        PlayerPrefs.SetFloat("BackLayer", _backLayer);
        PlayerPrefs.SetFloat("FeverValue", _feverValue);
        PlayerPrefs.SetInt("BackUpdateValue", _backUpdateValue);
        PlayerPrefs.SetInt("BackUpdateScore", _backUpdatedScore);
        PlayerPrefs.SetInt("Adss", _ads);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// DeleteAll removes every PlayerPrefs key, not only the ones listed here; reloading afterwards
    /// puts all fields back to 0, so SaveValues is 0 again and the next SavingStartValues.Awake
    /// reseeds the defaults.
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

        Load();
    }



    /// <summary>
    /// An update such as Score += 1 reads the cached field, adds, and triggers one full Save per
    /// step.
    /// </summary>
    public int Score
    {
        get { return _score; }
        set { _score = value; Save(); }
    }

    public int Ads
    {
        get { return _ads; }
        set { _ads = value; Save(); }
    }

    public int Level
    {
        get { return _level; }
        set { _level = value; Save(); }
    }

    public int LevelStartDistance
    {
        get { return _levelStartDistance; }
        set { _levelStartDistance = value; Save(); }
    }

    public int HighScore
    {
        get { return _highScrore; }
        set { _highScrore = value; Save(); }
    }

    public float Speed
    {
        get
        {
            return _speed;
        }
        set { _speed = value; Save(); }
    }

    public int SaveValues
    {
        get { return _saveValues; }
        set { _saveValues = value; Save(); }
    }


    public int LevelEndDistance
    {
        get
        {
            return _levelEndDistacne;
        }
        set { _levelEndDistacne = value; Save(); }
    }

    public int BasePartSetValue
    {
        get { return _basePartsSetValue; }
        set { _basePartsSetValue = value; Save(); }
    }

    public int PlayerNo
    {
        get { return _playerNo; }
        set { _playerNo = value; Save(); }
    }

    public int BackGroundCount
    {
        get { return _backGroundCount; }
        set { _backGroundCount = value; Save(); }
    }

    public int GameOverValue
    {
        get { return _gameOverValue; }
        set { _gameOverValue = value; Save(); }
    }

    public float PerfectXValue
    {
        get { return _perfectXValue; }
        set { _perfectXValue = value; Save(); }
    }

    public float FrontLayer
    {
        get { return _frontLayer; }
        set { _frontLayer = value; Save(); }
    }


    public float MidLayer
    {
        get { return _midLayer; }
        set { _midLayer = value; Save(); }
    }

    public float BackLayer
    {
        get { return _backLayer; }
        set { _backLayer = value; Save(); }
    }

    public float FeverValue
    {
        get { return _feverValue; }
        set { _feverValue = value; Save(); }
    }

    public int BackUpdateValue
    {
        get { return _backUpdateValue; }
        set { _backUpdateValue = value; Save(); }
    }

    public int BackUpdateScore
    {
        get { return _backUpdatedScore; }
        set { _backUpdatedScore = value; Save(); }
    }

}
