/*
 * Splash timer that loads MainScene once two seconds of frame time have accumulated.
 */
using UnityEngine;
public class FlashPanel : MonoBehaviour
{
    //时间
    private float m_fTime;
    void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime >= 2)
        {
            //加载
            Application.LoadLevel("MainScene");
        }
    }
}
