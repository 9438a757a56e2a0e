/*
 * Settings panel that routes its three buttons to one click handler, flips the player's music and
 * sound flags between 0 and 1, saves them, and shows each flag on its button as child "0" or "1".
 * Init must run before Show or any click, since both use the buttons it creates.
 */
using UnityEngine;

public class SettingPanel :UIBase {
    private  UIButton m_btnReturn;//返回按钮
    private UIButton m_btnMusic;//音乐按钮
    private UIButton m_btnSound;//声音按钮
    public  SettingPanel() {

    }

    /// <summary>
    /// Adds a UIButton to each child under BG1 and binds all three to ClickBtn.
    /// </summary>
    public override void Init() {
        base.Init();
        m_btnReturn = transform.Find("BG1/BtnReturn").gameObject.AddComponent<UIButton>();
        m_btnReturn.OnBindEventClick(ClickBtn);
        m_btnMusic = transform.Find("BG1/BtnMusic").gameObject.AddComponent<UIButton>();
        m_btnMusic.OnBindEventClick(ClickBtn);
        m_btnSound = transform.Find("BG1/BtnSound").gameObject.AddComponent<UIButton>();
        m_btnSound.OnBindEventClick(ClickBtn);
    }

    /// <summary>
    /// The pressed button is identified by comparing its GameObject.
    /// </summary>
    public void ClickBtn(GameObject _obj) {
        if (m_btnReturn.gameObject == _obj) {
            Hide();
        } else if (m_btnMusic.gameObject == _obj) {
            // Turning music on plays the BGM clip; turning it off stops background audio. The
            // sound branch below only changes the flag.
            if (PlayerData.Instance.pMusic == 0) {
                PlayerData.Instance.pMusic = 1;
                SEHAudioManager.Instance.PlayAudio("BGM", true,true, AudioType.BgMusic);
            } else {
                PlayerData.Instance.pMusic = 0;
                SEHAudioManager.Instance.StopBackground();
            }
            BtnLogic(m_btnMusic.transform, PlayerData.Instance.pMusic);
            PlayerData.Instance.Save();
        } else if (m_btnSound.gameObject == _obj) {
            if (PlayerData.Instance.pSound == 0) {
                PlayerData.Instance.pSound = 1;
            } else {
                PlayerData.Instance.pSound = 0;
            }
            BtnLogic(m_btnSound.transform, PlayerData.Instance.pSound);
            PlayerData.Instance.Save();
        }
    }

    /// <summary>
    /// Icons are refreshed from the saved flags each time the panel opens.
    /// </summary>
    public override void Show() {
        base.Show();
        BtnLogic(m_btnMusic.transform, PlayerData.Instance.pMusic);
        BtnLogic(m_btnSound.transform, PlayerData.Instance.pSound);
    }

    public override void Hide() {
        base.Hide();
    }

    /// <summary>
    /// _id 1 shows child "1"; any other value shows child "0".
    /// </summary>
    private void BtnLogic(Transform _trans, int _id) {
        if (_id == 1) {
            _trans.Find("0").gameObject.SetActive(false);
            _trans.Find("1").gameObject.SetActive(true);
        } else {
            _trans.Find("0").gameObject.SetActive(true);
            _trans.Find("1").gameObject.SetActive(false);
        }
    }

    private void Update() {

    }

}
