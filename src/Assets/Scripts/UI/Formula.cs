/*
 * Game math helpers: Calculate compounds a base value for an upgrade level, GetStringTime formats
 * seconds as m:ss, and GetStringMoney shortens large amounts with one letter suffix from
 * m_strMoneyCodes per factor of 1000.
 */
using UnityEngine;

/// <summary>
/// 好多需要用到公式的地方，就写这个吧
/// </summary>
public class Formula
{
    /// <summary>
    /// 字符串大了缩写字符a表示千，b表示百万，依次c,d,e,f,g,h,i,j,k,L,M,N
    /// </summary>
    static private string[] m_strMoneyCodes = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "L", "M", "N" };

    /// <summary>
    /// 计算公式
    /// </summary>
    public static long Calculate(int _level, float _defaultVal,float _addVal1, float _addVal2)
    {
        double _val = 0;
        int temp1 = _level;
        if (_level == 0)
        {
            _val = _defaultVal;
        }
        else
        {
            // The step value*_addVal1+_addVal2 is applied _level times. For example, level 2 with
            // 50, 1.5 and 20 gives 95, then 162.5, which is truncated to 162. A negative level
            // skips the loop and applies the step once.
            for (; temp1 > 1; temp1--)
            {
                _defaultVal = _defaultVal * _addVal1 + _addVal2;
            }
            _val = _defaultVal * _addVal1 + _addVal2;
        }
        return (long)_val;
    }

    /// <summary>
    /// 单位转换为时间格式字符串
    /// </summary>
    public static string GetStringTime(float _time)
    {
        string _result = string.Empty;
        int _iSecond = (int)_time;
        if (_time < 10)
        {
            _result = "0:0" + _iSecond;
        }
        else if (_time < 60)
        {
            _result = "0:" + _iSecond;
        }
        else
        {
            // From 60 seconds on, 75.4 gives minute 1 and second 15, which is shown as 1:15.
            int _minute = (int)(_time / 60);
            int _second = (int)(_time % 60);
            _result = _minute + ":" + _second.ToString("00");
        }

        return _result;
    }

    /// <summary>
    /// 钱转换为字符串
    /// </summary>
    public static string GetStringMoney(long _money)
    {
        double temp = _money;
        double shortMoney = _money;
        double max = 1000;
        int codeID = -1;

        // Divides once per factor of 1000 reached. For example, 2,500,000 gives 2.5 with codeID 1
        // and is shown as 2.5b. Amounts under 1000 leave codeID at -1 and print as plain integers.
        while (true)
        {
            if (temp >= max)
                shortMoney /= 1000;
            else
                break;

            max *= 1000;
            codeID++;
        }

        string _result = string.Empty;
        if (temp >= 1000)
        {
            // Amounts beyond the last suffix reuse the last code instead of indexing past the
            // array.
            if (codeID >= m_strMoneyCodes.Length)
            {
                _result = shortMoney.ToString("f1") + m_strMoneyCodes[m_strMoneyCodes.Length - 1];
            }
            else
                _result = shortMoney.ToString("f1") + m_strMoneyCodes[codeID];
        }
        else
            _result = temp.ToString();
        return _result;
    }
}
