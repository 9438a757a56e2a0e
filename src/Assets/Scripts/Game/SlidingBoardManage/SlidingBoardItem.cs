/*
 * Shows the decoration tiers of one slide by level, switching each of three object lists on or off
 * as a group. m_lstPoints is held for other code and is not touched by SetLevel.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlidingBoardItem : MonoBehaviour
{
    public List<Transform> m_lstPoints;

    // 电梯滑道等级模型
    public List<GameObject> m_levelObj1;
    public List<GameObject> m_levelObj2;
    public List<GameObject> m_levelObj3;

    /// <summary>
    /// 设置等级
    /// </summary>
    /// <param name="_level">等级</param>
    public void SetLevel(int _level)
    {
        // Level 0 hides all three tiers, 1 shows the first, and 2 shows the first two. Any other
        // value, including 3 or more and negatives, shows all three. For example, SetLevel(2)
        // activates m_levelObj1 and m_levelObj2 and hides m_levelObj3.
        switch (_level)
        {
            case 0:
                for (int i = 0; i < m_levelObj1.Count; i++)
                {
                    m_levelObj1[i].SetActive(false);
                }
                for (int i = 0; i < m_levelObj2.Count; i++)
                {
                    m_levelObj2[i].SetActive(false);
                }
                for (int i = 0; i < m_levelObj3.Count; i++)
                {
                    m_levelObj3[i].SetActive(false);
                }
                break;
            case 1:
                for (int i = 0; i < m_levelObj1.Count; i++)
                {
                    m_levelObj1[i].SetActive(true);
                }
                for (int i = 0; i < m_levelObj2.Count; i++)
                {
                    m_levelObj2[i].SetActive(false);
                }
                for (int i = 0; i < m_levelObj3.Count; i++)
                {
                    m_levelObj3[i].SetActive(false);
                }
                break;
            case 2:
                for (int i = 0; i < m_levelObj1.Count; i++)
                {
                    m_levelObj1[i].SetActive(true);
                }
                for (int i = 0; i < m_levelObj2.Count; i++)
                {
                    m_levelObj2[i].SetActive(true);
                }
                for (int i = 0; i < m_levelObj3.Count; i++)
                {
                    m_levelObj3[i].SetActive(false);
                }
                break;
            default:
                for (int i = 0; i < m_levelObj1.Count; i++)
                {
                    m_levelObj1[i].SetActive(true);
                }
                for (int i = 0; i < m_levelObj2.Count; i++)
                {
                    m_levelObj2[i].SetActive(true);
                }
                for (int i = 0; i < m_levelObj3.Count; i++)
                {
                    m_levelObj3[i].SetActive(true);
                }
                break;
        }
    }
}
