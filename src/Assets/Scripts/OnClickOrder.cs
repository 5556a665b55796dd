using UnityEngine;

public class OnClickOrder : MonoBehaviour
{
    public ItemBar itemBar;
    public Switch switchs;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Button handler that passes the click to Switch, which decides whether to drop or use the
    /// held item.
    /// </summary>
    public void ClickOrder()
    {
        switchs.OnObjectClick();
    }
}
