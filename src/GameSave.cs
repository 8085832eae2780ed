/*
 * A lazily created singleton that mirrors player progress in PlayerPrefs: sound, music and gyro
 * switches, an ad unlock counter, and per-level stars and lock states in space-by-level arrays.
 * The constructor sizes the arrays from GameConfig and loads every value at once, and each setter
 * writes its own key and saves. Passing or unlocking a level opens the next level. Once a space
 * has no locked level, it opens the first level of the next space instead and reports counts to
 * UMengMobclick and GameCenter.
 */
using UnityEngine;


public class GameSave
{
    private static GameSave _instance = null;
    /// <summary>
    /// The first access builds the instance, whose constructor reads all saved data.
    /// </summary>
    public static GameSave instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameSave();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Switches are kept as 0/1 ints to match PlayerPrefs.GetInt and SetInt.
    /// </summary>
    public struct GameData //游戏数据
    {
        public int nMusic;
        public int nSound;
        public int[,] nStars;//空间 ，关卡
        public LevelState[,] nLevelState;
        public int nGyro;
        public int nUnLockByAdcolony;
    }

    public struct GameDataKey
    {
        public const string nKeySound = "sound";
        public const string nKeyMusic = "music";
        public const string nKeyStars = "stars_onlevel";
        public const string nKeyLevelState = "levelState_onlevel";
        public const string nKeyGyro = "Gyro";
        public const string nKeyUnLockByAdcolony = "UnLockByAdcolony";
    }

    private GameData mGameData;

    private GameSave()
    {
        mGameData = new GameData();
        // Both arrays must exist before loadGameData fills them by index.
        mGameData.nStars = new int[GameConfig.nSpaceMax, GameConfig.nLevelMax];
        mGameData.nLevelState = new LevelState[GameConfig.nSpaceMax, GameConfig.nLevelMax];
        loadGameData();
    }

    private void loadGameData()
    {
        mGameData.nMusic = PlayerPrefs.GetInt(GameDataKey.nKeyMusic, 1);
        mGameData.nSound = PlayerPrefs.GetInt(GameDataKey.nKeySound, 1);
        mGameData.nGyro = PlayerPrefs.GetInt(GameDataKey.nKeyGyro, 1);
        // When keys are absent, music, sound and gyro default to on (1) and the ad unlock count
        // defaults to 0.
        mGameData.nUnLockByAdcolony = PlayerPrefs.GetInt(GameDataKey.nKeyUnLockByAdcolony, 0);

        for (int i = 0; i < GameConfig.nSpaceMax; ++i)
        {
            for (int j = 0; j < GameConfig.nLevelMax; ++j)
            {
                mGameData.nStars[i, j] = PlayerPrefs.GetInt(keyOnLevel(GameDataKey.nKeyStars, i, j), 0);
                // Level state is stored as the enum's int value, and a missing key reads as Lock.
                mGameData.nLevelState[i, j] = (LevelState)PlayerPrefs.GetInt(keyOnLevel(GameDataKey.nKeyLevelState, i, j), (int)LevelState.Lock);
            }
        }

        // Makes the first level of the first space playable even on a fresh install; this change
        // lives only in memory until some later write saves that key.
        if (mGameData.nLevelState[0, 0] == LevelState.Lock)
        {
            mGameData.nLevelState[0, 0] = LevelState.UnLock;
        }
    }

    private string keyOnLevel(string key, int space, int level)
    {
        // Builds per-level keys such as stars_onlevel_1_3 for space 1, level 3.
        return key + "_" + space + "_" + level;
    }

    #region 设置陀螺仪/sound/music

    public bool isGyro
    {
        // Any stored value other than 1 reads as false.
        get { return mGameData.nGyro == 1; }
        set
        {
            mGameData.nGyro = value ? 1 : 0;
            PlayerPrefs.SetInt(GameDataKey.nKeyGyro, mGameData.nGyro);
            PlayerPrefs.Save();
        }
    }

    public bool sound
    {
        get { return mGameData.nSound == 1; }
        set
        {
            mGameData.nSound = value ? 1 : 0;
            PlayerPrefs.SetInt(GameDataKey.nKeySound, mGameData.nSound);
            PlayerPrefs.Save();
        }
    }

    public bool music
    {
        get { return mGameData.nMusic == 1; }
        set
        {
            mGameData.nMusic = value ? 1 : 0;
            PlayerPrefs.SetInt(GameDataKey.nKeyMusic, mGameData.nMusic);
            PlayerPrefs.Save();
        }
    }

    #endregion

    #region Adcolony

    public void addUnLockByAdcolony()
    {
        // Counts levels unlocked through the ad path, saves the running total and reports it.
        mGameData.nUnLockByAdcolony++;
        PlayerPrefs.SetInt(GameDataKey.nKeyUnLockByAdcolony, mGameData.nUnLockByAdcolony);
        PlayerPrefs.Save();
        UMengMobclick.instance.onEvent("Ad_Unlock_Levels", mGameData.nUnLockByAdcolony);
    }

    #endregion

    /// <summary>
    /// Returns the index of the first space that still has a locked level, or nSpaceMax - 1 when
    /// none is locked. For example, a fully open space 0 and a lock in space 1 give 1.
    /// </summary>
    public int getOpenSpace()
    {
        int nReturn = 0;
        bool bOpenThis = false;
        for (int i = 0; i < GameConfig.nSpaceMax; i++)
        {
            bOpenThis = true;
            for (int j = 0; j < GameConfig.nLevelMax; j++)
            {
                if (mGameData.nLevelState[i, j] == LevelState.Lock)
                {
                    bOpenThis = false;
                    break;
                }
            }
            // Assigned before the break, so the space where the scan stops is the one returned.
            nReturn = i;

            if (bOpenThis == false)
            {
                break;
            }
        }

        return nReturn;
    }

    /// <summary>
    /// Space must be below nSpaceMax and level below nLevelMax, or the array access throws.
    /// </summary>
    public LevelState getLevelState(int space, int level)
    {
        return mGameData.nLevelState[space, level];
    }

    public int getStar(int space, int level)
    {
        return mGameData.nStars[space, level];
    }

    /// <summary>
    /// Only levels in the Pass state add their stars to the total.
    /// </summary>
    public int getAllLevelStar()
    {
        int nStar = 0;
        for (int i = 0; i < GameConfig.nSpaceMax; ++i)
        {
            for (int j = 0; j < GameConfig.nLevelMax; ++j)
            {
                if (mGameData.nLevelState[i, j] == LevelState.Pass)
                {
                    nStar += mGameData.nStars[i, j];
                }
            }
        }
        return nStar;
    }

    public void setLevelPass(int space, int level, int star, int time)
    {
        // Keeps the best star count, so a replay with fewer stars never lowers it.
        mGameData.nStars[space, level] = star > mGameData.nStars[space, level] ? star : mGameData.nStars[space, level];
        PlayerPrefs.SetInt(keyOnLevel(GameDataKey.nKeyStars, space, level), mGameData.nStars[space, level]);

        mGameData.nLevelState[space, level] = LevelState.Pass;
        PlayerPrefs.SetInt(keyOnLevel(GameDataKey.nKeyLevelState, space, level), (int)mGameData.nLevelState[space, level]);

        // Opens the next level in the same space only if it is still Lock, so replays do not
        // report the unlock again.
        if (level + 1 < GameConfig.nLevelMax)
        {
            if (mGameData.nLevelState[space, level + 1] == LevelState.Lock)
            {
                mGameData.nLevelState[space, level + 1] = LevelState.UnLock;
                PlayerPrefs.SetInt(keyOnLevel(GameDataKey.nKeyLevelState, space, level + 1), (int)mGameData.nLevelState[space, level + 1]);
                UMengMobclick.instance.onEvent("UnLock_Type_OnLevel" + space + "_" + (level + 1), "Pass");
            }
        }
        else if (space < GameConfig.nSpaceMax - 1)
        {
            // On the last level of a space that is not the last space, the next space's first
            // level opens only when no level in this space is Lock.
            bool bUnLock = true;
            for (int i = 0; i < GameConfig.nLevelMax; ++i)
            {
                if (mGameData.nLevelState[space, i] == LevelState.Lock)
                {
                    bUnLock = false;
                    break;
                }
            }

            if (bUnLock == true && (mGameData.nLevelState[space + 1, 0] == LevelState.Lock))
            {
                mGameData.nLevelState[space + 1, 0] = LevelState.UnLock;
                PlayerPrefs.SetInt(keyOnLevel(GameDataKey.nKeyLevelState, space + 1, 0), (int)mGameData.nLevelState[space + 1, 0]);
                UMengMobclick.instance.onEvent("UnLock_Type_OnLevel" + (space + 1) + "_" + 0, "Pass");
            }
        }

        // Totals passed levels over the whole grid for the leaderboard and analytics reports.
        int nPassNum = 0;
        for (int i = 0; i < GameConfig.nSpaceMax; ++i)
        {
            for (int j = 0; j < GameConfig.nLevelMax; ++j)
            {
                if (mGameData.nLevelState[i, j] == LevelState.Pass)
                {
                    ++nPassNum;
                }
            }
        }

        GameCenter.instance.reportScore(nPassNum, GameCenterScore.Level, 0);
        GameCenter.instance.reportScore(getAllLevelStar(), GameCenterScore.Star, 0);
        UMengMobclick.instance.onEvent("Pass_Levels", nPassNum);
        UMengMobclick.instance.onEvent("Pass_Star_OnLevel" + (level + 1), mGameData.nStars[space, level]);
        UMengMobclick.instance.onEvent("TotleStars", getAllLevelStar());
        // One Save call commits all the SetInt writes above.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Unlocks one level through the ad path, then checks whether the whole space is open and, if
    /// so, also unlocks the next space's first level. A level index at or past nLevelMax skips the
    /// first part, and on the last space only the first part runs.
    /// </summary>
    public void setUnLock(int space, int level)
    {
        if (level < GameConfig.nLevelMax)
        {
            // Writes UnLock without checking the current state, so a passed level given here goes
            // back to UnLock.
            mGameData.nLevelState[space, level] = LevelState.UnLock;
            PlayerPrefs.SetInt(keyOnLevel(GameDataKey.nKeyLevelState, space, level), (int)mGameData.nLevelState[space, level]);
            PlayerPrefs.Save();
            UMengMobclick.instance.onEvent("UnLock_Type_OnLevel" + space + "_" + level, "AdColony");
        }

        if (space >= GameConfig.nSpaceMax - 1)
        {
            return;
        }

        bool bUnLock = true;
        for (int i = 0; i < GameConfig.nLevelMax; ++i)
        {
            if (mGameData.nLevelState[space, i] == LevelState.Lock)
            {
                bUnLock = false;
                break;
            }
        }

        if (bUnLock == true && (mGameData.nLevelState[space + 1, 0] == LevelState.Lock))
        {
            mGameData.nLevelState[space + 1, 0] = LevelState.UnLock;
            PlayerPrefs.SetInt(keyOnLevel(GameDataKey.nKeyLevelState, space + 1, 0), (int)mGameData.nLevelState[space + 1, 0]);
            PlayerPrefs.Save();
            UMengMobclick.instance.onEvent("UnLock_Type_OnLevel" + (space + 1) + "_" + 0, "AdColony");
        }
    }
}
