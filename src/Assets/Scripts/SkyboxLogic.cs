using UnityEngine;

public class SkyboxLogic : MonoBehaviour
{
    public GameObject m_target;
    public GameObject m_target2;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows m_target while it is active, otherwise m_target2. If neither is active, the
        // position is left as is.
        if (m_target.activeSelf)
        {
            transform.position = m_target.transform.position;
        }
        else if (m_target2.activeSelf)
        {
            transform.position = m_target2.transform.position;
        }
        // Height is forced to 0 so only the horizontal position follows.
        Vector3 temp = transform.position;
        temp.y = 0;
        transform.position = temp;
    }
}
