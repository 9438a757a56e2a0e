/*
 * Keeps the player's money, music and sound switches, login count and every upgrade level in one
 * shared instance, mirrored to PlayerPrefs with one key per property, named as the property
 * without its leading p. Load reads all of them and Save writes all of them and flushes, so
 * changes made in memory are lost unless Save runs afterwards. ZeroUpdateData works apart from
 * both on its own ZeroDay key and reports whether the current local date is new.
 */
using UnityEngine;

/// <summary>
/// 玩家数据，通过PlayerPrefs保存
/// </summary>
public class PlayerData : SingletonNoMono<PlayerData>
{
    /// <summary>
    /// 钱
    /// </summary>
    public long pMoney { get; set; }
    /// <summary>
    /// 音乐 1开 0关
    /// </summary>
    public int pMusic { get; set; }
    /// <summary>
    /// 音效 1开 0关
    /// </summary>
    public int pSound { get; set; }
    /// <summary>
    /// 登录天数
    /// </summary>
    public int pLogin { get; set; }

    // 排队等级
    public int pLineUpQueueLevel { get; set; }
    /// <summary>
    /// Every level key reads as 0 when absent; UpgradeBasePanel shows level + 1, so a fresh save
    /// displays level 1.
    /// </summary>
    public int pLineUpCapacityLevel { get; set; }
    public int pLineUpPeopleLevel { get; set; }
    public int pLineUpTimeLevel { get; set; }
    public int pLineUpSpeedLevel { get; set; }
    public int pLineUpTicketLevel { get; set; }
    // 电梯等级
    public int pElevatorLevel { get; set; }
    public int pElevatorCountLevel { get; set; }
    public int pElevatorMannedLevel { get; set; }
    public int pElevatorSpeedLevel { get; set; }
    // 滑道等级
    public int pSlidingLevel { get; set; }
    public int pSlidingCapacityLevel { get; set; }
    public int pSlidingTimeLevel { get; set; }
    public int pSlidingSpeedLevel { get; set; }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void Load()
    {
        // Money is kept as a string because PlayerPrefs stores only int, float and string, and a
        // long such as 5000000000 overflows an int; with no saved key the default "0" parses to 0.
        pMoney = long.Parse(PlayerPrefs.GetString("Money", "0"));
        // Music and sound default to 1, on, while every other int defaults to 0.
        pMusic = PlayerPrefs.GetInt("Music", 1);
        pSound = PlayerPrefs.GetInt("Sound", 1);
        pLogin = PlayerPrefs.GetInt("Login");
        pLineUpQueueLevel = PlayerPrefs.GetInt("LineUpQueueLevel");
        pLineUpCapacityLevel = PlayerPrefs.GetInt("LineUpCapacityLevel");
        pLineUpPeopleLevel = PlayerPrefs.GetInt("LineUpPeopleLevel");
        pLineUpTimeLevel = PlayerPrefs.GetInt("LineUpTimeLevel");
        pLineUpSpeedLevel = PlayerPrefs.GetInt("LineUpSpeedLevel");
        pLineUpTicketLevel = PlayerPrefs.GetInt("LineUpTicketLevel");
        pElevatorLevel = PlayerPrefs.GetInt("ElevatorLevel");
        pElevatorCountLevel = PlayerPrefs.GetInt("ElevatorCountLevel");
        pElevatorMannedLevel = PlayerPrefs.GetInt("ElevatorMannedLevel");
        pElevatorSpeedLevel = PlayerPrefs.GetInt("ElevatorSpeedLevel");
        pSlidingLevel = PlayerPrefs.GetInt("SlidingLevel");
        pSlidingCapacityLevel = PlayerPrefs.GetInt("SlidingCapacityLevel");
        pSlidingTimeLevel = PlayerPrefs.GetInt("SlidingTimeLevel");
        pSlidingSpeedLevel = PlayerPrefs.GetInt("SlidingSpeedLevel");
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void Save()
    {
        // Written in the same string form that Load parses back.
        PlayerPrefs.SetString("Money", pMoney.ToString());
        PlayerPrefs.SetInt("Music", pMusic);
        PlayerPrefs.SetInt("Sound", pSound);
        PlayerPrefs.SetInt("Login", pLogin);
        PlayerPrefs.SetInt("LineUpQueueLevel", pLineUpQueueLevel);
        PlayerPrefs.SetInt("LineUpCapacityLevel", pLineUpCapacityLevel);
        PlayerPrefs.SetInt("LineUpPeopleLevel", pLineUpPeopleLevel);
        PlayerPrefs.SetInt("LineUpTimeLevel", pLineUpTimeLevel);
        PlayerPrefs.SetInt("LineUpSpeedLevel", pLineUpSpeedLevel);
        PlayerPrefs.SetInt("LineUpTicketLevel", pLineUpTicketLevel);
        PlayerPrefs.SetInt("ElevatorLevel", pElevatorLevel);
        PlayerPrefs.SetInt("ElevatorCountLevel", pElevatorCountLevel);
        PlayerPrefs.SetInt("ElevatorMannedLevel", pElevatorMannedLevel);
        PlayerPrefs.SetInt("ElevatorSpeedLevel", pElevatorSpeedLevel);
        PlayerPrefs.SetInt("SlidingLevel", pSlidingLevel);
        PlayerPrefs.SetInt("SlidingCapacityLevel", pSlidingCapacityLevel);
        PlayerPrefs.SetInt("SlidingTimeLevel", pSlidingTimeLevel);
        PlayerPrefs.SetInt("SlidingSpeedLevel", pSlidingSpeedLevel);
        // Flushes the keys now instead of leaving the write to application quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 零点刷新：新的一天第一次启动时为真
    /// </summary>
    public bool ZeroUpdateData()
    {
        // Uses local time, so a new day starts at local midnight; the fixed yyyy-MM-dd pattern
        // makes equal dates compare as equal strings.
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("ZeroDay") == today)
        {
            return false;
        }
        // The date is stored and flushed at once, so only the first call on a given date returns
        // true and later calls that day return false, whether or not Load or Save ran.
        PlayerPrefs.SetString("ZeroDay", today);
        PlayerPrefs.Save();
        return true;
    }
}
