/*
 * Tests game rules inside the test process against Formula, PlayerData and the SEHAudioManager
 * singleton. The Game collection makes these tests run one after another rather than in parallel.
 * Tests that change stored data end by saving PlayerData.Instance, which writes the shared
 * instance's values back.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the game rests on: prices and texts, the save, the day's login, the sound switch.
/// </summary>
[Collection("Game")]
public class RuleTests
{
    [Fact]
    public void CalculateGrowsThePriceLevelByLevel()
    {
        // Level 0 gives back the base price of 50 unchanged.
        Assert.Equal(50, Formula.Calculate(0, 50, 1.5f, 20));
        Assert.Equal(95, Formula.Calculate(1, 50, 1.5f, 20));
        Assert.Equal(162, Formula.Calculate(2, 50, 1.5f, 20));
    }

    /// <summary>
    /// 5.5 seconds gives "0:05" and 299.5 gives "4:59": fractions of a second are dropped and
    /// seconds are padded to two digits.
    /// </summary>
    [Theory]
    [InlineData(5.5f, "0:05")]
    [InlineData(45f, "0:45")]
    [InlineData(299.5f, "4:59")]
    public void GetStringTimeWritesMinutesAndSeconds(float _time, string _text)
    {
        Assert.Equal(_text, Formula.GetStringTime(_time));
    }

    /// <summary>
    /// Up to 999 the text stays plain. Larger amounts get one decimal and a letter, up to the
    /// largest long.
    /// </summary>
    [Theory]
    [InlineData(999L, "999")]
    [InlineData(2500000L, "2.5b")]
    [InlineData(long.MaxValue, "9.2f")]
    public void GetStringMoneyShortensThousandsWithLetters(long _money, string _text)
    {
        Assert.Equal(_text, Formula.GetStringMoney(_money));
    }

    [Fact]
    public void WhatSaveWroteLoadGivesBack()
    {
        PlayerData saved = new PlayerData();
        // Loading first means any field not set here keeps its stored value when Save runs.
        saved.Load();
        saved.pMoney = 123456789012;
        saved.pSound = 0;
        saved.pSlidingLevel = 7;
        saved.pElevatorMannedLevel = 2;
        saved.Save();
        // A new instance reads only from storage, so it proves the values round-trip.
        PlayerData loaded = new PlayerData();
        loaded.Load();
        Assert.Equal((123456789012L, 0, 7, 2), (loaded.pMoney, loaded.pSound, loaded.pSlidingLevel, loaded.pElevatorMannedLevel));
        PlayerData.Instance.Save();
    }

    [Fact]
    public void ZeroUpdateDataIsTrueOnceOnANewDay()
    {
        // Clearing all prefs removes any stored login day, so the first check counts as a new day
        // and the second no longer does.
        PlayerPrefs.DeleteAll();
        Assert.True(new PlayerData().ZeroUpdateData());
        Assert.False(new PlayerData().ZeroUpdateData());
        PlayerData.Instance.Save();
    }

    [Fact]
    public void PlayAudioStaysSilentWhileSoundIsOff()
    {
        // With pSound at 0 the same call plays nothing; with pSound at 1 it plays.
        PlayerData.Instance.pSound = 0;
        SEHAudioManager.Instance.PlayAudio("Tap", false, true, AudioType.Sound);
        Assert.False(SEHAudioManager.Instance.IsAudioPlaying("Tap"));
        PlayerData.Instance.pSound = 1;
        SEHAudioManager.Instance.PlayAudio("Tap", false, true, AudioType.Sound);
        Assert.True(SEHAudioManager.Instance.IsAudioPlaying("Tap"));
    }
}
