/*
 * Keeps one object alive across scene loads and exposes the most recently awakened copy through a
 * static property. ChangePos moves a ground object and an end object to a fixed placement chosen
 * by level index. Instance stays null until some Awake has run. If a second copy wakes, it
 * replaces the stored reference. ChangePos needs both object fields to be assigned in the
 * inspector.
 */
using UnityEngine;

/// <summary>
/// 保持场景中主要的对象存在，切换场景时不重新加载
/// </summary>
public class DontDestoryScene : MonoBehaviour
{
    /// <summary>
    /// Receives both a position and a yaw for each level in ChangePos.
    /// </summary>
    public GameObject m_endObj;
    /// <summary>
    /// Receives only a position in ChangePos, so its rotation is left as it was.
    /// </summary>
    public GameObject m_groundObj;

    /// <summary>
    /// 对象的修改权限
    /// </summary>
    public static DontDestoryScene Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Backing field for Instance, null until Awake stores a copy.
    /// </summary>
    private static DontDestoryScene mInstance = null;
    void Awake()
    {
        // Whichever copy wakes last becomes the instance, with no check for an earlier one.
        mInstance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Levels 0 to 9 each have their own hard-coded placement, and every other value, including
    /// negatives and 10 or more, takes the default case. For example, _levelID 3 puts the ground at
    /// (6, -193, 184) and the end at (-292.4, -182.6, -163.5) turned 30.8 degrees.
    /// </summary>
    public void ChangePos(int _levelID)
    {
        switch (_levelID)
        {
            case 0:
                m_groundObj.transform.position = new Vector3(351, -441, 529);
                m_endObj.transform.position = new Vector3(1369, -429, 412);
                // Assigning eulerAngles sets an absolute rotation, so any X or Z tilt on the end
                // object is reset to zero.
                m_endObj.transform.eulerAngles = new Vector3(0, -141.7f, 0);
                break;
            case 1:
                m_groundObj.transform.position = new Vector3(-231, -338, 71);
                m_endObj.transform.position = new Vector3(-70, -324, -612);
                m_endObj.transform.eulerAngles = new Vector3(0, -39.7f, 0);
                break;
            case 2:
                m_groundObj.transform.position = new Vector3(126f, -228f, 224f);
                m_endObj.transform.position = new Vector3(-586, -215, 227);
                m_endObj.transform.eulerAngles = new Vector3(0, 136.3f, 0);
                break;
            case 3:
                m_groundObj.transform.position = new Vector3(6, -193, 184);
                m_endObj.transform.position = new Vector3(-292.4f, -182.6f, -163.5f);
                m_endObj.transform.eulerAngles = new Vector3(0, 30.8f, 0);
                break;
            case 4:
                m_groundObj.transform.position = new Vector3(6f, -538.9f, 483);
                m_endObj.transform.position = new Vector3(712.2f, -526f, 371f);
                m_endObj.transform.eulerAngles = new Vector3(0, -147.2f, 0);
                break;
            case 5:
                m_groundObj.transform.position = new Vector3(6, -507.2f, 6);
                m_endObj.transform.position = new Vector3(883.8f, -497f, 681.5f);
                m_endObj.transform.eulerAngles = new Vector3(0, -33.6f, 0);
                break;
            case 6:
                m_groundObj.transform.position = new Vector3(-171f, -279.3f, 0);
                m_endObj.transform.position = new Vector3(-652.1f, -267.1f, -694.4f);
                m_endObj.transform.eulerAngles = new Vector3(0, 79.8f, 0);
                break;
            case 7:
                m_groundObj.transform.position = new Vector3(620f, -606.1f, 594f);
                m_endObj.transform.position = new Vector3(1305.9f, -591, 1136);
                m_endObj.transform.eulerAngles = new Vector3(0, 153f, 0);
                break;
            case 8:
                m_groundObj.transform.position = new Vector3(6f, -300.4f, 6);
                m_endObj.transform.position = new Vector3(-210.4f, -287, 494.4f);
                m_endObj.transform.eulerAngles = new Vector3(0, -84.4f, 0);
                break;
            case 9:
                m_groundObj.transform.position = new Vector3(6, -295.8f, 6);
                m_endObj.transform.position = new Vector3(-438.75f, -282.1f, 495.9f);
                m_endObj.transform.eulerAngles = new Vector3(0, -87.7f, 0);
                break;
            // Reached for any level index without its own case.
            default:
                m_groundObj.transform.position = new Vector3(0, -255.4f, 0);
                m_endObj.transform.position = new Vector3(-564f, -242.5f, -714f);
                m_endObj.transform.eulerAngles = new Vector3(0, 73f, 0);
                break;
        }
    }

    void Update()
    {

    }
}
